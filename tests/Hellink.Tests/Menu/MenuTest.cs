/*
 * Runs the menu's features end to end. Each test boots to the menu with views added under its
 * context view, clicks buttons or presses keys, then checks the menu state, the loaded chapter
 * camera, the main model, saved settings and audio. The helpers build views the way the scene
 * would, adding required components first and setting screen types before start. A chapter counts
 * as loaded while its camera object exists, and waits run frames until the menu state reaches the
 * expected value.
 */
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
		/// <summary>
		/// Root of the menu views; it is hidden while a chapter plays.
		/// </summary>
		private static GameObject ContextView => HellinkCameras.MenuContextView;

		/// <summary>
		/// Adds T, after the given components, on a new object under the menu's context view.
		/// </summary>
		private static T View<T>(GameObject menu, params System.Type[] before) where T : Component
		{
			// The object carries a RectTransform from creation, as UI views expect, and is
			// parented without keeping its world position.
			GameObject go = new GameObject(typeof(T).Name, typeof(RectTransform));
			go.transform.SetParent(menu.transform, false);
			foreach (System.Type type in before)
			{
				// These components are added first so they already exist when T is added and looks
				// for them.
				go.AddComponent(type);
			}
			return go.AddComponent<T>();
		}

		/// <summary>
		/// A screen, shown at start only when it is the landing.
		/// </summary>
		private static MenuScreenView Screen(GameObject menu, ScreenType type)
		{
			MenuScreenView screen = View<MenuScreenView>(menu);
			screen.Type = type;
			// Only the landing, whose type is Null, starts visible; the other screens wait to be
			// opened.
			screen.gameObject.SetActive(type == ScreenType.Null);
			return screen;
		}

		private static ValidBoxView Box(GameObject menu, ValidBoxViewType type)
		{
			ValidBoxView box = View<ValidBoxView>(menu);
			box.Type = type;
			box.ValidButton = Add<Button>(box.gameObject);
			box.CancelButton = Add<Button>(box.gameObject);
			return box;
		}

		private static ContinueGameButton Continue(GameObject menu)
		{
			ContinueGameButton button = View<ContinueGameButton>(menu);
			button.ActionButton = Add<Button>(button.gameObject);
			// The chapter title text sits on a TitlePanel child of the button.
			button.ChapterTitleText = Add<Text>(Add<RectTransform>(button.gameObject, "TitlePanel").gameObject);
			return button;
		}

		private static RunChapterButton Chapter(GameObject menu, int id)
		{
			RunChapterButton button = View<RunChapterButton>(menu);
			button.ChapterId = id;
			return button;
		}

		/// <summary>
		/// Collects the volume of every audio source on the music manager; tests count how many
		/// match an expected value.
		/// </summary>
		private static float[] MusicVolumes() => Object.FindObjectOfType<MusicManager>().GetComponents<AudioSource>().Select(source => source.volume).ToArray();

		/// <summary>
		/// A chapter counts as loaded while an object with its camera's name exists.
		/// </summary>
		private static bool Loaded(string camera) => GameObject.Find(camera) != null;

		private static void PlayChapter(RunChapterButton button)
		{
			Click(button);
			RunUntil(() => HellinkCameras.State == MenuStateEnum.InGame);
		}

		[Fact]
		public void NewGameStartsTheFirstChapter()
		{
			NewGameButton button = null;
			BootToMenu(menu => button = View<NewGameButton>(menu));

			Click(button);
			RunUntil(() => HellinkCameras.State == MenuStateEnum.InGame);

			Assert.Equal(0, MainModel.CurrentChapterId);
			Assert.Equal(GameFlowType.Story, MainModel.FlowType);
			Assert.True(Loaded("G0Camera"));
			// The menu's views are hidden while the chapter plays.
			Assert.False(ContextView.activeSelf);
		}

		[Fact]
		public void ContinueIsOffWithoutASaveAndRunsTheChapterSavedBeforeARestart()
		{
			ContinueGameButton button = null;
			BootToMenu(menu => button = Continue(menu));
			Click(button);
			// Without a saved chapter the click does nothing, which is checked after 30 frames.
			Frames(30);
			Assert.Equal(MenuStateEnum.Menu, HellinkCameras.State);

			MainModel.SaveChapterId = 1;
			// The saved chapter survives the restart and is the one Continue runs.
			RestartToMenu(menu => button = Continue(menu));
			Click(button);
			RunUntil(() => HellinkCameras.State == MenuStateEnum.InGame);

			Assert.Equal(1, MainModel.CurrentChapterId);
			Assert.True(Loaded("G1Camera"));
		}

		[Fact]
		public void AChapterFromTheListPlaysAloneThenBackToTheMenu()
		{
			RunChapterButton button = null;
			BootToMenu(menu => button = Chapter(menu, 2));

			PlayChapter(button);
			// A chapter started from the list runs in Chapter flow. Winning it therefore returns
			// to the menu and resets the current chapter to -1 instead of going on.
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
			NewGameButton button = null;
			BootToMenu(menu => button = View<NewGameButton>(menu));
			Click(button);
			RunUntil(() => HellinkCameras.State == MenuStateEnum.InGame);

			MainModel.WinGame();
			// In Story flow a win unloads chapter 0, loads chapter 1, and saves 1 both in the
			// model and in the XML config file.
			RunUntil(() => HellinkCameras.State == MenuStateEnum.InGame && Loaded("G1Camera"));

			Assert.False(Loaded("G0Camera"));
			Assert.Equal(1, MainModel.CurrentChapterId);
			Assert.Equal(1, MainModel.SaveChapterId);
			Assert.Contains("<CurrentChapter>1</CurrentChapter>", File.ReadAllText(Path.Combine(DataPath, "hellink-main-config.xml")));
		}

		[Fact]
		public void TheLastChapterOfTheStoryEndsInTheMenu()
		{
			RunChapterButton button = null;
			BootToMenu(menu => button = Chapter(menu, 2));
			PlayChapter(button);
			// Switching to Story flow after starting chapter 2 makes it the last chapter of the
			// story, so the win returns to the menu within the same call, with no frame run.
			MainModel.FlowType = GameFlowType.Story;
			MainModel.WinGame();

			Assert.Equal(MenuStateEnum.Menu, HellinkCameras.State);
			Assert.Equal(-1, MainModel.CurrentChapterId);
		}

		[Fact]
		public void TheTutorialButtonRunsItsTutorialScene()
		{
			RunTutorialButton button = null;
			BootToMenu(menu =>
			{
				button = View<RunTutorialButton>(menu);
				button.Type = TutorialScreenType.G2;
			});
			Click(button);
			RunUntil(() => HellinkCameras.State == MenuStateEnum.InGame);

			// The G2 tutorial button sets scene 6 and a chapter of type G2Tuto.
			Assert.Equal(6, MainModel.TutoSceneId);
			Assert.Equal(GameModeType.G2Tuto, MainModel.GetCurrentChapter().Type);
			Assert.True(Loaded("G2TutoCamera"));
		}

		[Fact]
		public void ScreensCloseBackToTheLandingOrDuringAPauseToThePauseScreenThatEscapeOpens()
		{
			MenuScreenView landing = null, tutorial = null, pause = null;
			ChangeScreenButton open = null;
			HideScreenButton close = null;
			RunChapterButton chapter = null;
			ShowGameButton resume = null;
			BootToMenu(menu =>
			{
				landing = Screen(menu, ScreenType.Null);
				tutorial = Screen(menu, ScreenType.Tutorial);
				pause = Screen(menu, ScreenType.PauseMenu);
				open = View<ChangeScreenButton>(menu);
				open.OnClickScreenType = ScreenType.Tutorial;
				close = View<HideScreenButton>(menu);
				chapter = Chapter(menu, 1);
				resume = View<ShowGameButton>(menu);
				// The keys are watched while the menu is hidden, so next to the menu, not under it.
				Add<KeyboardEventView>(menu.transform.parent.gameObject);
			});

			Click(open);
			Assert.True(tutorial.Active);
			Assert.False(landing.Active);
			Click(close);
			Assert.True(landing.Active);
			Assert.False(tutorial.Active);

			PlayChapter(chapter);
			// Escape is held for one frame and then released, which opens the pause.
			InputState.PressKey(KeyCode.Escape);
			Frames();
			InputState.ReleaseKey(KeyCode.Escape);
			Assert.Equal(MenuStateEnum.InPause, HellinkCameras.State);
			Assert.True(MenuScreenView.IsPauseMenuActive);
			Assert.True(pause.Active);
			// Pausing lowers both music sources to 0.8 × 0.2 = 0.16.
			Assert.Equal(2, MusicVolumes().Count(volume => Mathf.Approximately(volume, 0.8f * 0.2f)));
			Click(open);
			Assert.True(tutorial.Active);
			Click(close);
			// Closing a screen during a pause goes back to the pause screen instead of the
			// landing, and the state stays InPause.
			Assert.True(pause.Active);
			Assert.False(landing.Active);
			Assert.Equal(MenuStateEnum.InPause, HellinkCameras.State);

			Click(resume);
			Assert.Equal(MenuStateEnum.InGame, HellinkCameras.State);
			Assert.False(MenuScreenView.IsPauseMenuActive);
			Assert.False(pause.Active);
			// Resuming brings both sources back to 0.8.
			Assert.Equal(2, MusicVolumes().Count(volume => Mathf.Approximately(volume, 0.8f)));
		}

		[Fact]
		public void TheChapterListFirstWarnsThatItKeepsNoProgress()
		{
			MenuScreenView chapters = null;
			ValidBoxView box = null;
			ChangeScreenButton button = null;
			BootToMenu(menu =>
			{
				chapters = Screen(menu, ScreenType.Chapters0);
				box = Box(menu, ValidBoxViewType.DiscardSave);
				button = View<ChangeScreenButton>(menu);
				button.OnClickScreenType = ScreenType.Chapters0;
			});

			Click(button);
			// The chapter list is held back until the warning box is confirmed.
			Assert.True(box.Active);
			Assert.False(chapters.Active);

			box.ValidButton.onClick.Invoke();
			Assert.True(chapters.Active);
			// Confirming also records that the player was asked and leaves the save warning in
			// place.
			Assert.True(PlayerPrefs.HasKey("HasBeenAskedAnalytics"));
			Assert.NotNull(SaveWarningExplanation.Instance);
		}

		[Fact]
		public void BackToLandingAsksThenLeavesTheChapter()
		{
			ValidBoxView box = null;
			BackToLandingButton back = null;
			RunChapterButton chapter = null;
			BootToMenu(menu =>
			{
				box = Box(menu, ValidBoxViewType.ReturnToLanding);
				back = View<BackToLandingButton>(menu, typeof(Button));
				chapter = Chapter(menu, 2);
			});
			PlayChapter(chapter);
			// The state is set to InPause directly rather than through Escape.
			HellinkCameras.State = MenuStateEnum.InPause;

			back.GetComponent<Button>().onClick.Invoke();
			Assert.True(box.Active);
			// Cancelling the box keeps the chapter loaded.
			box.CancelButton.onClick.Invoke();
			Assert.True(Loaded("G2Camera"));

			back.GetComponent<Button>().onClick.Invoke();
			box.ValidButton.onClick.Invoke();
			// A frame is run so the chapter's unload completes before it is checked.
			Frames();

			Assert.False(Loaded("G2Camera"));
			Assert.Equal(MenuStateEnum.Menu, HellinkCameras.State);
			Assert.Equal(-1, MainModel.CurrentChapterId);
		}

		[Fact]
		public void VolumeAndMuteAreKeptAndAppliedAndShownByControlsShownLater()
		{
			ConfigSliderView slider = null;
			ConfigMuteButton mute = null;
			int exceptions = 0;
			// Counts only the exceptions logged while the menu boots with these controls.
			Application.LogCallback count = (message, stack, type) => exceptions += type == LogType.Exception ? 1 : 0;
			Application.logMessageReceived += count;
			BootToMenu(menu =>
			{
				slider = View<ConfigSliderView>(menu, typeof(Slider));
				slider.configType = VolumeType.Music;
				mute = View<ConfigMuteButton>(menu, typeof(Toggle));
				mute.configType = VolumeType.SFX;
			});
			Application.logMessageReceived -= count;
			Assert.Equal(0, exceptions);

			slider.GetComponent<Slider>().value = 0.5f;
			mute.GetComponent<Toggle>().isOn = true;

			// The slider stores the music volume and the mute toggle stores 0 under EnableSFX;
			// both music sources drop to 0.8 × 0.5 = 0.4.
			Assert.Equal(0.5f, PlayerPrefs.GetFloat("MusicVolume"));
			Assert.Equal(0f, PlayerPrefs.GetFloat("EnableSFX"));
			Assert.Equal(2, MusicVolumes().Count(volume => Mathf.Approximately(volume, 0.8f * 0.5f)));

			// A panel added under the menu after its start, then shown.
			GameObject panel = new GameObject("Options", typeof(RectTransform));
			// The panel is inactive while its controls are added, so they start only when it is
			// shown and must read the stored values at that point.
			panel.SetActive(false);
			panel.transform.SetParent(ContextView.transform, false);
			ConfigSliderView laterSlider = View<ConfigSliderView>(panel, typeof(Slider));
			laterSlider.configType = VolumeType.Music;
			ConfigMuteButton laterMute = View<ConfigMuteButton>(panel, typeof(Toggle));
			laterMute.configType = VolumeType.SFX;
			panel.SetActive(true);
			Assert.Equal(0.5f, laterSlider.GetComponent<Slider>().value);
			Assert.True(laterMute.GetComponent<Toggle>().isOn);
		}

		[Fact]
		public void MusicStoppedWithAFadeGoesOnWithTheFollowingTrack()
		{
			BootToMenu();
			MusicManager music = Singleton<MusicManager>.Instance;
			music.StartMusic("Music/G0_Prologue");

			music.StopMusic(true, "Music/G1_Theme");

			RunUntil(() => music.GetComponents<AudioSource>().Any(source => source.clip?.name == "G1_Theme" && source.isPlaying && !source.mute && source.volume == 0.8f), 60);
		}

		[Fact]
		public void TheChosenResolutionIsSavedAndResetBringsTheDefaultsBack()
		{
			ResolutionComboView combo = null;
			ResetConfigButton reset = null;
			BootToMenu(menu =>
			{
				combo = View<ResolutionComboView>(menu, typeof(Dropdown));
				reset = View<ResetConfigButton>(menu);
			});

			combo.GetComponent<Dropdown>().value = 1;
			string saved = File.ReadAllText(Path.Combine(DataPath, "hellink-main-config.xml"));
			Assert.Contains("<Resolution>1600x900</Resolution>", saved);
			Frames();
			// The window takes the new width only after a frame.
			Assert.Equal(1600, UnityEngine.Screen.width);

			Click(reset);
			// Reset puts the default resolution back in the model and deletes the config file.
			Assert.Equal("1920x1080", MainModel.Config.Resolution);
			Assert.False(File.Exists(Path.Combine(DataPath, "hellink-main-config.xml")));
		}

		[Fact]
		public void QuitWithAndWithoutConfirmation()
		{
			ValidBoxView box = null;
			QuitGameButton quit = null;
			BootToMenu(menu =>
			{
				box = Box(menu, ValidBoxViewType.QuitGame);
				quit = View<QuitGameButton>(menu);
			});

			Click(quit);
			Assert.True(box.Active);
			box.CancelButton.onClick.Invoke();
			// Sixty frames pass after cancelling, and still no quit is requested.
			Frames(60);
			Assert.False(Engine.QuitRequested);

			// With the warning off, a single click requests the quit within 40 frames.
			quit.ShowWarningPopup = false;
			Click(quit);
			Frames(40);
			Assert.True(Engine.QuitRequested);
		}

		[Fact]
		public void ANewerVersionOnThePortalIsAnnounced()
		{
			MenuScreenView screen = null;
			GameObject panel = null;
			BootToMenu(menu =>
			{
				screen = Screen(menu, ScreenType.Null);
				panel = Add<RectTransform>(View<UpdateWarningExplanation>(menu).gameObject).gameObject;
				panel.SetActive(false);
			});

			screen.CheckUpdateAvailableResult();
			Assert.False(panel.activeSelf);

			// A version far above the current one counts as newer, and the update panel is shown.
			UpdateChecker.Instance.lastVersionOnPortail = "99.0";
			screen.CheckUpdateAvailableResult();
			Assert.True(panel.activeSelf);
		}

		[Fact]
		public void ButtonsPlayTheirSounds()
		{
			HoverSoundButton hover = null;
			ReturnSoundButton back = null;
			NewGameButton newGame = null;
			BootToMenu(menu =>
			{
				hover = View<HoverSoundButton>(menu);
				back = View<ReturnSoundButton>(menu);
				newGame = View<NewGameButton>(menu);
			});
			// Sounds from booting are cleared so only the three actions below are compared, in
			// order.
			Recorded.Sounds.Clear();
			hover.OnPointerEnter(null);
			Click(back);
			Click(newGame);

			Assert.Equal(new[] { "Menu_Highlight", "Menu_Retour", "Menu_Validation" },
				Recorded.Sounds.Select(sound => sound.Clip.name).Take(3));
		}
	}
}
