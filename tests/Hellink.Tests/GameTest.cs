using System;
using System.IO;
using System.Reflection;
using Example;
using Menu;
using Menu.constant;
using Menu.model;
using Menu.view.go;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Hellink.Tests
{
	/// <summary>
	/// Each test gets a fresh world and its own persistent data folder. The game's statics that
	/// outlive a world (menu state, pending loads, pause and dialog flags) are put back as at start.
	/// </summary>
	public abstract class GameTest : IDisposable
	{
		protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "hellink-tests", Guid.NewGuid().ToString("N"));

		protected GameTest()
		{
			Directory.CreateDirectory(DataPath);
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
			NewWorld();
		}

		private static void NewWorld()
		{
			Engine.Reset();
			SetStatic(typeof(HellinkCameras), "_state", MenuStateEnum.Loading);
			SetStatic(typeof(PreloaderView), "_loadingMenuOperation", null);
			SetStatic(typeof(PreloaderView), "_loadingGameOperation", null);
			MenuScreenView.IsPauseMenuActive = false;
			Common.dialog.view.DialogView.IsRunning = false;
		}

		public void Dispose()
		{
			Engine.Reset();
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
			Directory.Delete(DataPath, true);
		}

		private static void SetStatic(Type type, string field, object value)
		{
			type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
		}

		protected static void Frames(int count = 1)
		{
			for (int i = 0; i < count; i++)
			{
				Engine.Frame(Start.FrameTime);
			}
		}

		/// <summary>
		/// Runs frames until the condition holds, failing after maxFrames.
		/// </summary>
		protected static void RunUntil(Func<bool> condition, int maxFrames = 1200)
		{
			for (int i = 0; i < maxFrames && !condition(); i++)
			{
				Engine.Frame(Start.FrameTime);
			}
			Assert.True(condition(), "condition not reached after " + maxFrames + " frames");
		}

		/// <summary>
		/// Boots the game through its start and waits for the menu. menuViews builds, inside the Menu
		/// scene's load, the views that the scene holds under its context view.
		/// </summary>
		protected static void BootToMenu(Action<GameObject> menuViews = null)
		{
			Start.Boot();
			if (menuViews != null)
			{
				Engine.AddToScene(Start.MenuSceneIndex, () => menuViews(GameObject.Find("MenuContextView")));
			}
			RunUntil(() => HellinkCameras.State == MenuStateEnum.Menu);
		}

		/// <summary>
		/// Runs the chapter from the menu's chapter list, or loads its scene alone, with the views
		/// that views builds on the scene's main canvas inside the scene's load.
		/// </summary>
		protected static void LoadChapter(int chapterId, int sceneIndex, bool fromMenu, Action<GameObject> views)
		{
			RunChapterButton run = null;
			if (fromMenu)
			{
				BootToMenu(menu =>
				{
					run = Add<RunChapterButton>(menu);
					run.ChapterId = chapterId;
				});
			}
			else
			{
				Start.RegisterScenes();
			}
			Engine.AddToScene(sceneIndex, () => views(GameObject.FindGameObjectWithTag("MainCanvas")));
			if (fromMenu)
			{
				Click(run);
			}
			else
			{
				SceneManager.LoadSceneAsync(sceneIndex, LoadSceneMode.Single);
			}
		}

		/// <summary>
		/// Quits, then boots a fresh world on the same persistent data to the menu, as a player's
		/// restart does.
		/// </summary>
		protected static void RestartToMenu(Action<GameObject> menuViews = null)
		{
			Application.Quit();
			NewWorld();
			BootToMenu(menuViews);
		}

		/// <summary>
		/// The menu context's main model, as the chapters' contexts see it.
		/// </summary>
		protected static IMainModel MainModel => ((MVCSContext)HellinkCameras.MenuContextView.GetComponent<ContextView>().context).injectionBinder.GetInstance<IMainModel>();

		/// <summary>
		/// Adds a new object holding T under the parent, as a scene would hold it.
		/// </summary>
		protected static T Add<T>(GameObject parent, string name = null) where T : Component
		{
			GameObject child = new GameObject(name ?? typeof(T).Name);
			child.transform.SetParent(parent.transform, false);
			return child.AddComponent<T>();
		}

		/// <summary>
		/// Clicks every handler of the object, as Unity's event system does.
		/// </summary>
		protected static void Click(Component target, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
		{
			foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>())
			{
				handler.OnPointerClick(new PointerEventData(EventSystem.current) { button = button });
			}
		}
	}
}
