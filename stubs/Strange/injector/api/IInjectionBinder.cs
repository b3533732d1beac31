// Stands in for StrangeIoC: the injection binder's interface and its fluent binding.
using System;

namespace strange.extensions.injector.api
{
	public interface IInjectionBinder
	{
		IInjectionBinding Bind<T>();
		IInjectionBinding Bind(Type key);
		void Unbind<T>(object name = null);
		/// <summary>Throws InjectionException when nothing is bound to the type (and name).</summary>
		T GetInstance<T>();
		T GetInstance<T>(object name);
		object GetInstance(Type key, object name = null);
		/// <summary>Sets the object's [Inject] properties, then calls its [PostConstruct] methods.</summary>
		void Inject(object target);
	}

	public interface IInjectionBinding
	{
		Type key { get; }
		object name { get; }
		/// <summary>Each request gets a new T (unless ToSingleton).</summary>
		IInjectionBinding To<T>();
		/// <summary>A Type: as To&lt;T&gt;; any other object (null too): as ToValue.</summary>
		IInjectionBinding To(object o);
		IInjectionBinding ToValue(object value);
		IInjectionBinding ToSingleton();
		IInjectionBinding ToName(object name);
		/// <summary>Moves the binding to the binder shared by every context made since the first.</summary>
		IInjectionBinding CrossContext();
	}
}
