/*
 * Builds the game's scenes in code for the Engine host: each scene index gets a name and a builder
 * that creates its camera and the components its code starts from. Boot resets the world,
 * registers the scenes and runs frames until the splash screen exists. The builders share three
 * helpers: CameraObject for the root, Child for plain children and UiChild for children that need
 * a RectTransform.
 */
using Common.tutorial;
using Common.tutorial.view;
using Menu;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;

namespace Example
{
	/// <summary>
	/// The host's part: the game's scenes as the build lists them, each with the objects that its
	/// code starts from (cameras, canvases, context views). Scenes 2 to 6 are the chapters'.
	/// </summary>
	public static class Start
	{
		/// <summary>
		/// One frame at 60 frames per second, about 0.0167 seconds.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		/// <summary>
		/// The menu is the last index, after the logo, the loader and the five chapter scenes.
		/// </summary>
		public const int MenuSceneIndex = 7;

		public static void RegisterScenes()
		{
			Engine.RegisterScene(0, "Logo_Misalia", () => CameraObject("LogoCamera").AddComponent<SplashScreen>());
			Engine.RegisterScene(1, "Loader", Loader);
			Engine.RegisterScene(2, "G0", G0Scene);
			Engine.RegisterScene(3, "G1", G1Scene);
			Engine.RegisterScene(4, "G2", G2Scene);
			Engine.RegisterScene(5, "G1Tuto", G1TutoScene);
			Engine.RegisterScene(6, "G2Tuto", G2TutoScene);
			Engine.RegisterScene(MenuSceneIndex, "Menu", () => Child(CameraObject("MenuCamera"), "MenuContextView").AddComponent<MenuContextView>());
		}

		/// <summary>
		/// A fresh world with the game's scenes, scene 0 loaded and its splash animation over.
		/// </summary>
		public static void Boot()
		{
			Engine.Reset();
			RegisterScenes();
			SceneManager.LoadSceneAsync(0, LoadSceneMode.Single);
			SplashScreen splash = null;
			// At most 600 frames of FrameTime are run, 600 × 1/60 = 10 seconds; if no SplashScreen
			// appears by then, splash stays null and the AnimationDone call throws.
			for (int frame = 0; frame < 600 && splash == null; frame++)
			{
				Engine.Frame(FrameTime);
				splash = Object.FindObjectOfType<SplashScreen>();
			}
			splash.AnimationDone();
		}

		private static void Loader()
		{
			GameObject canvas = Child(CameraObject("LoaderCamera"), "LoaderCanvas");
			canvas.AddComponent<Canvas>();
			Child(canvas, "Slider").AddComponent<Slider>();
			// RunTutorialCommand and BackToLandingCommand call PreloaderView's static methods to
			// load and unload chapters.
			canvas.AddComponent<PreloaderView>();
		}

		private static void G0Scene()
		{
			GameObject camera = CameraObject("G0Camera");
			camera.AddComponent<CanvasGroup>();
			GameObject canvas = Child(camera, "MainCanvas");
			canvas.tag = "MainCanvas";
			canvas.AddComponent<Canvas>();
			canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);
			canvas.AddComponent<Animator>().enabled = false;
			GameObject backgrounds = Child(canvas, "Backgrounds");
			Child(backgrounds, "Laboratoire").AddComponent<Image>();
			// The context view gets the Backgrounds transform that holds the Laboratoire image.
			camera.AddComponent<Scripts.Common.dialog.G0ContextView>().Backgrounds = backgrounds.transform;
		}

		private static void G1Scene()
		{
			GameObject camera = CameraObject("G1Camera");
			camera.AddComponent<CanvasGroup>();
			// Here the context view is added before the canvas, while G2Scene adds it last.
			camera.AddComponent<G1.Hellink.G1ContextView>();
			GameObject canvas = UiChild(camera, "MainCanvas");
			canvas.tag = "MainCanvas";
			canvas.AddComponent<Canvas>();
			canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);
			canvas.AddComponent<DelayAnimation>();
		}

		private static void G2Scene()
		{
			GameObject camera = CameraObject("G2Camera");
			camera.AddComponent<CanvasGroup>();
			camera.AddComponent<DelayAnimation>();
			GameObject canvas = Child(camera, "MainCanvas");
			canvas.tag = "MainCanvas";
			canvas.AddComponent<Canvas>();
			canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);
			camera.AddComponent<G2.Hellink.G2ContextView>();
		}

		private static void G1TutoScene()
		{
			// The G1 tutorial's win canvas gets WinCanvasTutoG1; the G2 one is only hidden.
			TutorialScene<G1TutorialController>("G1").AddComponent<WinCanvasTutoG1>();
		}

		private static void G2TutoScene()
		{
			TutorialScene<G2TutorialController>("G2").SetActive(false);
		}

		/// <summary>
		/// A tutorial scene holds what its action list names: texts, a guide, the article, the
		/// combo bar, a button, and the win canvas, which is returned.
		/// </summary>
		private static GameObject TutorialScene<T>(string game) where T : TutorialController
		{
			GameObject camera = CameraObject(game + "TutoCamera");
			GameObject canvas = UiChild(camera, "MainCanvas");
			canvas.AddComponent<Canvas>();
			UiChild(canvas, game + "TutoText").AddComponent<Text>();
			UiChild(canvas, game + "TutoTitle").AddComponent<TextMeshProUGUI>();
			UiChild(canvas, game + "TutoGuide").AddComponent<Animator>();
			GameObject article = UiChild(canvas, game + "TutoArticle");
			article.AddComponent<TextMeshProUGUI>();
			GameObject bar = UiChild(canvas, game + "TutoComboBar");
			bar.AddComponent<Slider>();
			UiChild(bar, "Mask").AddComponent<Image>();
			UiChild(bar, "Overlay").AddComponent<Image>();
			TutorialComboBarView comboBar = bar.AddComponent<TutorialComboBarView>();
			UiChild(canvas, game + "TutoNext").AddComponent<Button>();
			GameObject winCanvas = UiChild(canvas, game + "TutoWinCanvas");
			// Last, so that it starts once the others have.
			T controller = Child(camera, game + "TutorialController").AddComponent<T>();
			// The article object gets TutorialArticleContent after the controller exists, and both
			// it and the combo bar are handed to the controller directly.
			controller.ArticleContent = article.AddComponent<TutorialArticleContent>();
			controller.ComboBar = comboBar;
			return winCanvas;
		}

		public static GameObject CameraObject(string name)
		{
			GameObject camera = new GameObject(name);
			// Every scene's camera carries the MainCamera tag, the tag Camera.main searches, which
			// KeywordSelectedCommand relies on.
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			return camera;
		}

		public static GameObject Child(GameObject parent, string name)
		{
			GameObject child = new GameObject(name);
			// false keeps the child's local position, rotation and scale as created instead of
			// preserving its world pose.
			child.transform.SetParent(parent.transform, false);
			return child;
		}

		public static GameObject UiChild(GameObject parent, string name)
		{
			// Created with a RectTransform from the start, which UI components such as Text,
			// Slider and Button lay out with.
			GameObject child = new GameObject(name, typeof(RectTransform));
			child.transform.SetParent(parent.transform, false);
			return child;
		}
	}
}
