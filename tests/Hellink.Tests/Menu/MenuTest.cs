using System.IO;
using System.Linq;
using Common.message;
using Menu.constant;
using Menu.model;
using Menu.view;
using Menu.view.go;
using Menu.view.go.soundbutton;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

namespace Hellink.Tests.Menu
{
	/// <summary>
	/// The menu's jobs, each from a click or a key on its view under the menu's context view.
	/// </summary>
	public class MenuTest : GameTest
	{
		public MenuTest()
		{
			BootToMenu();
		}

		private static GameObject ContextView => HellinkCameras.MenuContextView;

		private static T View<T>(params System.Type[] before) where T : Component
		{
			GameObject go = new GameObject(typeof(T).Name, typeof(RectTransform));
			go.transform.SetParent(ContextView.transform, false);
			foreach (System.Type type in before)
			{
				go.AddComponent(type);
			}
			return go.AddComponent<T>();
		}

		private static MenuScreenView Screen(ScreenType type)
		{
			MenuScreenView screen = View<MenuScreenView>();
			screen.Type = type;
			return screen;
		}

		private static ValidBoxView Box(ValidBoxViewType type)
		{
			ValidBoxView box = View<ValidBoxView>();
			box.Type = type;
			box.ValidButton = Add<Button>(box.gameObject);
			box.CancelButton = Add<Button>(box.gameObject);
			Frames();
			return box;
		}

		private static float[] MusicVolumes() => Object.FindObjectOfType<MusicManager>().GetComponents<AudioSource>().Select(source => source.volume).ToArray();

		private static bool Loaded(string camera) => GameObject.Find(camera) != null;

		private static void PlayChapter(uint id)
		{
			View<RunChapterButton>().ChapterId = (int)id;
			Click(Object.FindObjectOfType<RunChapterButton>());
			RunUntil(() => HellinkCameras.State == MenuStateEnum.InGame);
		}

		[Fact]
		public void NewGameStartsTheFirstChapter()
		{
			Click(View<NewGameButton>());
			RunUntil(() => HellinkCameras.State == MenuStateEnum.InGame);

			Assert.Equal(0, MainModel.CurrentChapterId);
			Assert.Equal(GameFlowType.Story, MainModel.FlowType);
			Assert.True(Loaded("G0Camera"));
			Assert.False(ContextView.activeSelf);
		}

		[Fact]
		public void ContinueRunsTheSavedChapterAndShowsItsTitle()
		{
			ContinueGameButton button = View<ContinueGameButton>();
			button.ActionButton = Add<Button>(button.gameObject);
			button.ChapterTitleText = Add<Text>(Add<RectTransform>(button.gameObject).gameObject);
			MainModel.SaveChapterId = 1;
			Assert.Equal("Les mots-clés", button.ChapterTitleText.text);

			Click(button);
			RunUntil(() => HellinkCameras.State == MenuStateEnum.InGame);

			Assert.Equal(1, MainModel.CurrentChapterId);
			Assert.True(Loaded("G1Camera"));
		}

		[Fact]
		public void ContinueIsOffWithoutASavedChapter()
		{
			ContinueGameButton button = View<ContinueGameButton>();
			button.ActionButton = Add<Button>(button.gameObject);
			MainModel.ResetConfig();

			Click(button);
			Frames(30);

			Assert.False(button.ActionButton.interactable);
			Assert.Equal(MenuStateEnum.Menu, HellinkCameras.State);
		}

		[Fact]
		public void AChapterFromTheListPlaysAloneThenBackToTheMenu()
		{
			PlayChapter(2);
			Assert.Equal(GameFlowType.Chapter, MainModel.FlowType);
			Assert.True(Loaded("G2Camera"));

			MainModel.WinGame();
			Frames();

			Assert.Equal(MenuStateEnum.Menu, HellinkCameras.State);
			Assert.Equal(-1, MainModel.CurrentChapterId);
			Assert.False(Loaded("G2Camera"));
		}

		[Fact]
		public void AWonChapterOfTheStoryLeadsToTheNextAndSavesIt()
		{
			Click(View<NewGameButton>());
			RunUntil(() => HellinkCameras.State == MenuStateEnum.InGame);

			MainModel.WinGame();
			RunUntil(() => HellinkCameras.State == MenuStateEnum.InGame && Loaded("G1Camera"));

			Assert.False(Loaded("G0Camera"));
			Assert.Equal(1, MainModel.CurrentChapterId);
			Assert.Equal(1, MainModel.SaveChapterId);
			Assert.Contains("<CurrentChapter>1</CurrentChapter>", File.ReadAllText(Path.Combine(DataPath, "hellink-main-config.xml")));
		}

		[Fact]
		public void TheLastChapterOfTheStoryEndsInTheMenu()
		{
			PlayChapter(2);
			MainModel.FlowType = GameFlowType.Story;
			MainModel.WinGame();

			Assert.Equal(MenuStateEnum.Menu, HellinkCameras.State);
			Assert.Equal(-1, MainModel.CurrentChapterId);
		}

		[Fact]
		public void TheTutorialButtonRunsItsTutorialScene()
		{
			View<RunTutorialButton>().Type = TutorialScreenType.G2;
			Click(Object.FindObjectOfType<RunTutorialButton>());
			RunUntil(() => HellinkCameras.State == MenuStateEnum.InGame);

			Assert.Equal(6, MainModel.TutoSceneId);
			Assert.Equal(GameModeType.G2Tuto, MainModel.GetCurrentChapter().Type);
			Assert.True(Loaded("G2TutoCamera"));
		}

		[Fact]
		public void ScreensOpenAndCloseBackToTheLanding()
		{
			MenuScreenView landing = Screen(ScreenType.Null);
			MenuScreenView tutorial = Screen(ScreenType.Tutorial);
			View<ChangeScreenButton>().OnClickScreenType = ScreenType.Tutorial;

			Click(Object.FindObjectOfType<ChangeScreenButton>());
			Assert.True(tutorial.Active);
			Assert.False(landing.Active);

			Click(View<HideScreenButton>());
			Assert.True(landing.Active);
			Assert.False(tutorial.Active);
		}

		[Fact]
		public void TheChapterListFirstWarnsThatItKeepsNoProgress()
		{
			MenuScreenView chapters = Screen(ScreenType.Chapters0);
			chapters.Active = false;
			ValidBoxView box = Box(ValidBoxViewType.DiscardSave);
			ChangeScreenButton button = View<ChangeScreenButton>();
			button.OnClickScreenType = ScreenType.Chapters0;

			Click(button);
			Assert.True(box.Active);
			Assert.False(chapters.Active);

			box.ValidButton.onClick.Invoke();
			Assert.True(chapters.Active);
			Assert.True(PlayerPrefs.HasKey("HasBeenAskedAnalytics"));
			Assert.NotNull(SaveWarningExplanation.Instance);
		}

		[Fact]
		public void EscapePausesTheChapterAndTheGameButtonResumesIt()
		{
			MenuScreenView pause = Screen(ScreenType.PauseMenu);
			// The keys are watched while the menu is hidden, so next to the menu, not under it.
			Add<KeyboardEventView>(HellinkCameras.MenuCamera.gameObject);
			PlayChapter(1);

			InputState.PressKey(KeyCode.Escape);
			Frames();
			InputState.ReleaseKey(KeyCode.Escape);

			Assert.Equal(MenuStateEnum.InPause, HellinkCameras.State);
			Assert.True(MenuScreenView.IsPauseMenuActive);
			Assert.True(pause.Active);
			Assert.Equal(2, MusicVolumes().Count(volume => Mathf.Approximately(volume, 0.8f * 0.2f)));

			Click(View<ShowGameButton>());
			Assert.Equal(MenuStateEnum.InGame, HellinkCameras.State);
			Assert.False(MenuScreenView.IsPauseMenuActive);
			Assert.False(pause.Active);
			Assert.Equal(2, MusicVolumes().Count(volume => Mathf.Approximately(volume, 0.8f)));
		}

		[Fact]
		public void BackToLandingAsksThenLeavesTheChapter()
		{
			ValidBoxView box = Box(ValidBoxViewType.ReturnToLanding);
			BackToLandingButton back = View<BackToLandingButton>(typeof(Button));
			PlayChapter(2);
			HellinkCameras.State = MenuStateEnum.InPause;

			back.GetComponent<Button>().onClick.Invoke();
			Assert.True(box.Active);
			box.CancelButton.onClick.Invoke();
			Assert.True(Loaded("G2Camera"));

			back.GetComponent<Button>().onClick.Invoke();
			box.ValidButton.onClick.Invoke();
			Frames();

			Assert.False(Loaded("G2Camera"));
			Assert.Equal(MenuStateEnum.Menu, HellinkCameras.State);
			Assert.Equal(-1, MainModel.CurrentChapterId);
		}

		[Fact]
		public void VolumeAndMuteAreKeptAndApplied()
		{
			ConfigSliderView slider = View<ConfigSliderView>(typeof(Slider));
			slider.configType = VolumeType.Music;
			ConfigMuteButton mute = View<ConfigMuteButton>(typeof(Toggle));
			mute.configType = VolumeType.SFX;

			slider.GetComponent<Slider>().value = 0.5f;
			mute.GetComponent<Toggle>().isOn = true;

			Assert.Equal(0.5f, PlayerPrefs.GetFloat("MusicVolume"));
			Assert.Equal(0f, PlayerPrefs.GetFloat("EnableSFX"));
			Assert.Equal(2, MusicVolumes().Count(volume => volume == 0.5f));
		}

		[Fact]
		public void TheChosenResolutionIsSavedAndResetBringsTheDefaultsBack()
		{
			ResolutionComboView combo = View<ResolutionComboView>(typeof(Dropdown));
			MainModel.SaveChapterId = 1;

			combo.GetComponent<Dropdown>().value = 1;
			string saved = File.ReadAllText(Path.Combine(DataPath, "hellink-main-config.xml"));
			Assert.Contains("<Resolution>1600x900</Resolution>", saved);
			Frames();
			Assert.Equal(1600, UnityEngine.Screen.width);

			Click(View<ResetConfigButton>());
			Assert.Equal(-1, MainModel.SaveChapterId);
			Assert.False(File.Exists(Path.Combine(DataPath, "hellink-main-config.xml")));
		}

		[Fact]
		public void QuitWithAndWithoutConfirmation()
		{
			ValidBoxView box = Box(ValidBoxViewType.QuitGame);
			QuitGameButton quit = View<QuitGameButton>();

			Click(quit);
			Assert.True(box.Active);
			box.CancelButton.onClick.Invoke();
			Frames(60);
			Assert.False(Engine.QuitRequested);

			quit.ShowWarningPopup = false;
			Click(quit);
			Frames(40);
			Assert.True(Engine.QuitRequested);
		}

		[Fact]
		public void ANewerVersionOnThePortalIsAnnounced()
		{
			MenuScreenView screen = Screen(ScreenType.Null);
			GameObject panel = Add<RectTransform>(View<UpdateWarningExplanation>().gameObject).gameObject;
			panel.SetActive(false);

			screen.CheckUpdateAvailableResult();
			Assert.False(panel.activeSelf);

			UpdateChecker.Instance.lastVersionOnPortail = "99.0";
			screen.CheckUpdateAvailableResult();
			Assert.True(panel.activeSelf);
		}

		[Fact]
		public void ButtonsPlayTheirSounds()
		{
			Recorded.Sounds.Clear();
			View<HoverSoundButton>().OnPointerEnter(null);
			Click(View<ReturnSoundButton>());
			Click(View<NewGameButton>());

			Assert.Equal(new[] { "Menu_Highlight", "Menu_Retour", "Menu_Validation" },
				Recorded.Sounds.Select(sound => sound.Clip.name).Take(3));
		}
	}
}
