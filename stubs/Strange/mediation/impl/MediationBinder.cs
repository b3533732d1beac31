// Stands in for StrangeIoC: binds view types to mediators and registers views.
using System;
using System.Collections.Generic;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.framework.api;

namespace strange.extensions.mediation.impl
{
	public class MediationBinder : IMediationBinder
	{
		readonly InjectionBinder injector;
		readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();
		readonly Dictionary<View, List<Mediator>> mediators = new Dictionary<View, List<Mediator>>();

		public MediationBinder(InjectionBinder injector) { this.injector = injector; }

		public IMediationBinding Bind<T>() where T : View
			=> bindings.TryGetValue(typeof(T), out var b) ? b : bindings[typeof(T)] = new MediationBinding(typeof(T));

		/// <summary>
		/// Injects the view ([Inject] properties, [PostConstruct]); then for each mediator bound to
		/// its exact type, in binding order: AddComponent, inject, PreRegister, OnRegister.
		/// </summary>
		internal void Register(View view)
		{
			injector.Inject(view);
			if (!bindings.TryGetValue(view.GetType(), out var binding)) return;
			var values = new InjectionBinder(injector);
			values.Bind(view.GetType()).ToValue(view);
			var list = mediators[view] = new List<Mediator>();
			foreach (var type in binding.values)
			{
				var mediator = (Mediator)view.gameObject.AddComponent(type);
				list.Add(mediator);
				values.Inject(mediator);
				mediator.PreRegister();
				mediator.OnRegister();
			}
		}

		/// <summary>OnRemove on the view's mediators, then its [Deconstruct] methods.</summary>
		internal void Remove(View view)
		{
			if (mediators.TryGetValue(view, out var list))
			{
				mediators.Remove(view);
				foreach (var mediator in list) mediator.OnRemove();
			}
			InjectionBinder.Call<DeconstructAttribute>(view);
		}

		class MediationBinding : IMediationBinding
		{
			public MediationBinding(Type key) { this.key = key; }
			public Type key { get; }
			public List<Type> values { get; } = new List<Type>();
			public IMediationBinding To<T>() where T : Mediator { values.Add(typeof(T)); return this; }
		}
	}
}
