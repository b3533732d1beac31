// Stands in for StrangeIoC: the view-to-mediator binder's interface and its fluent binding.
using strange.extensions.mediation.impl;
using strange.framework.api;

namespace strange.extensions.mediation.api
{
	public interface IMediationBinder
	{
		/// <summary>Binding the same view type again returns its binding.</summary>
		IMediationBinding Bind<T>() where T : View;
	}

	public interface IMediationBinding : IBinding
	{
		/// <summary>Adds a mediator, added to each registering view of the bound type.</summary>
		IMediationBinding To<T>() where T : Mediator;
	}
}
