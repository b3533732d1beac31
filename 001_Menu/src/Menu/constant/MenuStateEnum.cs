namespace Menu.constant
{
	/// <summary>
	/// Loading comes first, so it is the state before anything sets one.
	/// </summary>
	public enum MenuStateEnum
	{
		Loading,
		Menu,
		InGame,
		InPause
	}
}
