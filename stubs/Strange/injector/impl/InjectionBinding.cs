// Stands in for StrangeIoC: one injection binding (a type, maybe named, to a type, singleton or value).
using System;
using strange.extensions.injector.api;

namespace strange.extensions.injector.impl
{
	public class InjectionBinding : IInjectionBinding
	{
		internal InjectionBinder owner;
		Type type;
		object value, instance;
		bool hasValue, singleton;

		internal InjectionBinding(InjectionBinder owner, Type key) { this.owner = owner; this.key = key; }

		public Type key { get; }
		public object name { get; private set; }

		public IInjectionBinding To<T>() => To(typeof(T));
		public IInjectionBinding To(object o)
		{
			if (!(o is Type t)) return ToValue(o);
			type = t; hasValue = false; instance = null;
			return this;
		}
		public IInjectionBinding ToValue(object value) { this.value = value; hasValue = true; return this; }
		public IInjectionBinding ToSingleton() { singleton = true; return this; }
		public IInjectionBinding ToName(object name) { this.name = name; return this; }
		public IInjectionBinding CrossContext()
		{
			if (owner.parent == null) return this;
			owner.bindings.Remove(this);
			owner = owner.parent;
			owner.bindings.Add(this);
			return this;
		}

		/// <summary>The value, the singleton, or a new instance injected through the requesting binder.</summary>
		internal object Resolve(InjectionBinder requester)
		{
			if (hasValue) return value;
			if (instance != null) return instance;
			var o = Activator.CreateInstance(type ?? key, true);
			if (singleton) instance = o;
			requester.Inject(o);
			return o;
		}
	}
}
