namespace Menu.constant
{
	/// <summary>
	/// Kind of a chapter, read by name from the chapter list XML.
	/// </summary>
	public enum GameModeType
	{
		G0,
		G1,
		G2,
		G1Tuto,
		G2Tuto,
		StorySoFar
	}
}
