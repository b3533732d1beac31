using UnityEngine;
using Menu.model.xml;
using MenuConstants = Menu.constant;

namespace Menu.model
{
	/// <summary>
	/// The menu's model, bound across contexts so that every chapter reaches the config, the
	/// current chapter and the win signal.
	/// </summary>
	public interface IMainModel
	{
		HellinkConfig Config { get; }
		void Initialize();
		void ResetConfig();
		Resolution Resolution { get; set; }
		int CurrentChapterId { get; set; }
		int SaveChapterId { get; set; }
		MenuConstants.ScreenType CurrentScreen { get; set; }
		HellinkChapter GetChapter(int id);
		HellinkChapter GetCurrentChapter();
		int ChapterCount { get; }
		void WinGame();
		void UpdateMaxG1Score(int value);
		void UpdateMinG2Time(float value);
		void UpdateMaxG2Errors(int value);
		void EndG0Sequence();
		int GetSceneId(MenuConstants.GameModeType type);
		bool IsInDialog { get; }
		bool IsNextChapterG0 { get; }
		HellinkChapter ForceNextChapter { get; set; }
		int TutoSceneId { get; set; }
		MenuConstants.GameFlowType FlowType { get; set; }
	}
}
