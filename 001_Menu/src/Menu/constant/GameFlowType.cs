namespace Menu.constant
{
	/// <summary>
	/// Story follows the chapters one after the other; Chapter plays one chapter chosen from the
	/// list, then goes back to the menu.
	/// </summary>
	public enum GameFlowType
	{
		Story,
		Chapter
	}
}
