/*
 * Null is the default value 0; RunTutorialCommand treats it as G2.
 */
namespace Menu.constant
{
	public enum TutorialScreenType
	{
		Null,
		G1,
		G2
	}
}
