// Stands in for StrangeIoC: the injection binder (bindings by type and name, property injection).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using strange.extensions.injector.api;

namespace strange.extensions.injector.impl
{
	/// <summary>
	/// Looks a request up in its own bindings (newest first), then in its parent's: a context's
	/// binder has the cross-context binder as parent, a command's or mediator's payload binder has
	/// the context's binder.
	/// </summary>
	public class InjectionBinder : IInjectionBinder
	{
		internal readonly InjectionBinder parent;
		internal readonly List<InjectionBinding> bindings = new List<InjectionBinding>();
		/// <summary>Told of every object this binder (or a child of it) hands out.</summary>
		internal event Action<object> served;

		public InjectionBinder(InjectionBinder parent = null) { this.parent = parent; }

		public IInjectionBinding Bind<T>() => Bind(typeof(T));
		public IInjectionBinding Bind(Type key)
		{
			var b = new InjectionBinding(this, key);
			bindings.Add(b);
			return b;
		}

		public void Unbind<T>(object name = null) => bindings.RemoveAll(b => b.key == typeof(T) && Equals(b.name, name));

		internal InjectionBinding Find(Type key, object name)
		{
			for (var binder = this; binder != null; binder = binder.parent)
				for (int i = binder.bindings.Count - 1; i >= 0; i--)
					if (binder.bindings[i].key == key && Equals(binder.bindings[i].name, name)) return binder.bindings[i];
			return null;
		}

		public T GetInstance<T>() => (T)GetInstance(typeof(T));
		public T GetInstance<T>(object name) => (T)GetInstance(typeof(T), name);
		public object GetInstance(Type key, object name = null)
		{
			var binding = Find(key, name);
			if (binding == null)
				throw new InjectionException("No binding for " + key.FullName + (name == null ? "" : " named " + name));
			var o = binding.Resolve(this);
			for (var binder = this; binder != null; binder = binder.parent) binder.served?.Invoke(o);
			return o;
		}

		public void Inject(object target)
		{
			foreach (var p in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				var attr = p.GetCustomAttribute<InjectAttribute>();
				if (attr != null) p.SetValue(target, GetInstance(p.PropertyType, attr.name));
			}
			Call<PostConstructAttribute>(target);
		}

		/// <summary>Calls the object's methods (any visibility, base classes first) carrying attribute A.</summary>
		internal static void Call<A>(object target) where A : Attribute
		{
			var types = new List<Type>();
			for (var t = target.GetType(); t != null; t = t.BaseType) types.Insert(0, t);
			foreach (var m in types.SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)))
				if (m.IsDefined(typeof(A), false))
					try { m.Invoke(target, null); }
					catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}
}
