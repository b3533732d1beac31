/*
 * Boots the game to its menu with a hand-built Continue button and resolution dropdown, and checks
 * the first-start state read from the config. It then stores a saved chapter and restarts to check
 * that the Continue button now offers that chapter. MenuViews is passed to both boots, so each
 * start builds fresh views.
 */
using Menu.constant;
using Menu.model;
using Menu.view.go;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Hellink.Tests
{
	public class StartTest : GameTest
	{
		/// <summary>
		/// Reassigned by MenuViews on every boot, so after RestartToMenu these refer to the new
		/// scene's views and not the old ones.
		/// </summary>
		private ContinueGameButton Continue;
		private Dropdown Resolutions;

		/// <summary>
		/// The Continue button with its title panel, and the resolution list, as the Menu scene holds them.
		/// </summary>
		private void MenuViews(GameObject menu)
		{
			Continue = Add<ContinueGameButton>(menu);
			Continue.ActionButton = Continue.gameObject.AddComponent<Button>();
			// The title Text sits on a "TitlePanel" child, and the test reads its visibility
			// through the parent's activeSelf, so the Text must not go directly on the button.
			Continue.ChapterTitleText = Add<Text>(Add<RectTransform>(Continue.gameObject, "TitlePanel").gameObject);
			Resolutions = Add<Dropdown>(menu);
			Resolutions.gameObject.AddComponent<ResolutionComboView>();
		}

		[Fact]
		public void BootReachesTheMenuWithTheConfigShownAndTheSavedChapterAfterARestart()
		{
			BootToMenu(MenuViews);

			Assert.Equal(MenuStateEnum.Menu, HellinkCameras.State);
			Assert.True(HellinkCameras.MenuContextView.activeSelf);
			Assert.Equal(5, MainModel.ChapterCount);
			Assert.Equal(99999f, MainModel.Config.MinTimeG2);
			// With no saved chapter, the button is disabled and the title panel is hidden.
			Assert.False(Continue.ActionButton.interactable);
			Assert.False(Continue.ChapterTitleText.transform.parent.gameObject.activeSelf);
			Assert.Equal(new[] { "1280x720", "1600x900", "1920x1080" }, Resolutions.options.ConvertAll(option => option.text));

			// Set before RestartToMenu, so the assertions below show the value outlasts the
			// restart and drives the Continue view's title.
			MainModel.SaveChapterId = 1;
			RestartToMenu(MenuViews);

			Assert.True(Continue.ActionButton.interactable);
			Assert.True(Continue.ChapterTitleText.transform.parent.gameObject.activeSelf);
			Assert.Equal("Les mots-clés", Continue.ChapterTitleText.text);
		}
	}
}
