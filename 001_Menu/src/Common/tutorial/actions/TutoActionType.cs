namespace Common.tutorial.actions
{
	/// <summary>
	/// Kind of a tutorial step, read by name from the action list XML.
	/// </summary>
	public enum TutoActionType
	{
		Active,
		Animation,
		Click,
		FeedText,
		FeedTMP,
		Highlight,
		Keyword,
		SetComboBar,
		FeedArticle,
		Wait,
		KeywordRightClick,
		StopAnimation,
		PlaySound,
		PlayMusic,
		EndTutorial
	}
}
