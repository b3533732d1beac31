// Stands in for StrangeIoC: the view base class, which registers itself with its context.
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

namespace strange.extensions.mediation.impl
{
	/// <summary>
	/// On Awake (or, failing that, Start) registers with the context of the nearest ContextView on
	/// its own object or above it; with no ContextView above it, with the first context. A
	/// ContextView whose context is not made yet leaves the view to try again at Start. A view
	/// already registered with a view above it, or with its context at start, is not registered again.
	/// </summary>
	public class View : MonoBehaviour
	{
		IContext registeredContext;

		protected virtual void Awake() => Register();

		protected virtual void Start() => Register();

		protected virtual void OnDestroy()
		{
			var context = registeredContext;
			registeredContext = null;
			context?.RemoveView(this);
		}

		void Register()
		{
			if (registeredContext != null) return;
			IContext context = Context.firstContext;
			for (var t = transform; t != null; t = t.parent)
			{
				var contextView = t.GetComponent<ContextView>();
				if (contextView != null) { context = contextView.context; break; }
			}
			if (context != null) RegisterWith(context);
		}

		internal void RegisterWith(IContext context)
		{
			if (registeredContext != null) return;
			registeredContext = context;
			context.AddView(this);
		}
	}
}
