// Stands in for StrangeIoC: names of the context's own injection bindings.
namespace strange.extensions.context.api
{
	public enum ContextKeys
	{
		/// <summary>The context view's GameObject.</summary>
		CONTEXT_VIEW
	}
}
