/*
 * Kinds of confirmation box; BackToLandingCommand shows ReturnToLanding.
 */
namespace Menu.constant
{
	public enum ValidBoxViewType
	{
		DiscardSave,
		QuitGame,
		ReturnToLanding
	}
}
