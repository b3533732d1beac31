// Stands in for StrangeIoC: the global injection attributes.
using System;

/// <summary>Marks a public property to be set by the injection binder, by type and optional name.</summary>
[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute
{
	public InjectAttribute() { }
	public InjectAttribute(object name) { this.name = name; }
	public object name { get; }
}

/// <summary>Marks a method called once all of its object's injections are set.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PostConstructAttribute : Attribute { }

/// <summary>Marks a view method called when the view leaves its context.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class DeconstructAttribute : Attribute { }
