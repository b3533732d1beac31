namespace Menu.constant
{
	/// <summary>
	/// Menu screens. Null is the landing screen, shown when no other screen is open.
	/// </summary>
	public enum ScreenType
	{
		Null,
		Chapters0,
		PauseMenu,
		Tutorial
	}
}
