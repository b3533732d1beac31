// Stands in for StrangeIoC: the context interface.
namespace strange.extensions.context.api
{
	public interface IContext
	{
		void Launch();
		/// <summary>Injects the view and gives it its mediators, after the views below it not registered yet.</summary>
		void AddView(object view);
		/// <summary>Removes the view's mediators and calls its [Deconstruct] methods.</summary>
		void RemoveView(object view);
	}
}
