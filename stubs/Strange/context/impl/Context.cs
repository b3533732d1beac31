// Stands in for StrangeIoC: the context (binders, start-up order, the first context).
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.impl
{
	/// <summary>
	/// The constructor makes the binders, binds IInjectionBinder and the context view's
	/// GameObject (named CONTEXT_VIEW), sets the ContextView's context, then calls
	/// mapBindings(), postBindings() (which registers the views below the context view, hidden
	/// ones included) and Launch(). Every context shares the cross-context binder
	/// of the first context, until that context's view is destroyed: the next context made then
	/// becomes the first, with an empty cross-context binder.
	/// </summary>
	public class Context : IContext
	{
		static Context first;
		InjectionBinder crossContextBinder;

		public static IContext firstContext
		{
			get => first != null && first.contextView != null ? first : null;
			set => first = value as Context;
		}

		public GameObject contextView { get; }
		public IInjectionBinder injectionBinder { get; }
		public ICommandBinder commandBinder { get; }
		public IMediationBinder mediationBinder { get; }

		public Context(MonoBehaviour view)
		{
			contextView = view.gameObject;
			if (firstContext == null)
			{
				first = this;
				crossContextBinder = new InjectionBinder();
			}
			var injector = new InjectionBinder(first.crossContextBinder);
			injectionBinder = injector;
			commandBinder = new CommandBinder(injector);
			mediationBinder = new MediationBinder(injector);
			injector.Bind<IInjectionBinder>().ToValue(injector);
			injector.Bind<GameObject>().ToValue(contextView).ToName(ContextKeys.CONTEXT_VIEW);
			if (view is ContextView contextViewBehaviour) contextViewBehaviour.context = this;
			mapBindings();
			postBindings();
			Launch();
		}

		protected virtual void mapBindings() { }
		protected virtual void postBindings()
		{
			foreach (var view in contextView.GetComponentsInChildren<View>(true)) view.RegisterWith(this);
		}

		public virtual void Launch() { }

		/// <summary>Registers the views below the view not registered yet, hidden ones included, then the view.</summary>
		public void AddView(object view)
		{
			foreach (var child in ((View)view).GetComponentsInChildren<View>(true)) if (child != view) child.RegisterWith(this);
			((MediationBinder)mediationBinder).Register((View)view);
		}
		public void RemoveView(object view) => ((MediationBinder)mediationBinder).Remove((View)view);
	}
}
