using strange.extensions.context.impl;

namespace Menu
{
	/// <summary>
	/// Starts the menu's context. It sits under the menu camera, above every menu view.
	/// </summary>
	public class MenuContextView : ContextView
	{
		void Awake()
		{
			context = new MenuContext(this);
		}
	}
}
