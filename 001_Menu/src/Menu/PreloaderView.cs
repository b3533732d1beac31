/*
 * Shows a loading canvas with a progress slider while scenes load additively: Start begins loading
 * the "Menu" scene, and LoadChapter begins loading a scene by build index. Update polls whichever
 * operation is pending, checking the menu one first. It copies that operation's progress into the
 * slider, and when the operation is done it clears it, hides the canvas and sets
 * HellinkCameras.State to Menu or InGame. The operations, slider and canvas are static so that the
 * static LoadChapter can reach them, which means Awake must have stored the canvas before
 * LoadChapter is called.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Common.message;
using Menu;

namespace Menu
{
	public class PreloaderView : MonoBehaviour
	{
		static Canvas _loadingCanvas;
		static Slider _slider;

		#region Operation
		private static AsyncOperation _loadingMenuOperation;
		private static AsyncOperation _loadingGameOperation;
		#endregion

		#region Behaviour
		void Awake()
		{
			Menu.model.HellinkCameras.LoaderCamera = GetComponentInParent<Camera>();
			QualitySettings.vSyncCount = 0;//Setting to 0 allows using targetFrameRate
			Application.targetFrameRate = 100; //Boost frame rate for ultra fast speed devices

			_loadingCanvas = GetComponent<Canvas>();
		}

		void Start()
		{
			_slider = GetComponentInChildren<Slider>();
			_slider.value = 0;
			_loadingMenuOperation = SceneManager.LoadSceneAsync("Menu", LoadSceneMode.Additive);
			Menu.model.HellinkCameras.State = Menu.constant.MenuStateEnum.Loading;
		}

		void Update()
		{
			if (_loadingMenuOperation != null)
			{
				sliderValue = _loadingMenuOperation.progress;
				if (_loadingMenuOperation.isDone)
				{
					_loadingMenuOperation = null;
					_loadingCanvas.gameObject.SetActive(false);
					Menu.model.HellinkCameras.State = Menu.constant.MenuStateEnum.Menu;
				}
				// While the menu load is pending, a chapter load is not polled. Its slider and
				// state are handled on a later frame.
				return;
			}
			if (_loadingGameOperation != null)
			{
				sliderValue = _loadingGameOperation.progress;
				if (_loadingGameOperation.isDone)
				{
					_loadingGameOperation = null;
					_loadingCanvas.gameObject.SetActive(false);
					Menu.model.HellinkCameras.State = Menu.constant.MenuStateEnum.InGame;
				}

			}
		}
		#endregion

		#region Accessot
		private static float sliderValue
		{
			set
			{
				// The slider is only found in Start, so a value set earlier is ignored here
				// instead of failing.
				if (_slider == null)
				{
					return;
				}
				_slider.value = value;
			}
		}

		private static Canvas loadingCanvasValue
		{
			set
			{
				if (_loadingCanvas == null)
				{
					return;
				}
				_loadingCanvas = value;
			}
		}
		#endregion

		#region Static
		public static void LoadChapter(int sceneId)
		{
			// Assets that are no longer referenced are released before the chapter scene starts
			// loading.
			Resources.UnloadUnusedAssets();

			_loadingGameOperation = SceneManager.LoadSceneAsync(sceneId, LoadSceneMode.Additive);
			sliderValue = 0;
			_loadingCanvas.gameObject.SetActive(true);
			Menu.model.HellinkCameras.State = Menu.constant.MenuStateEnum.Loading;
		}

		public static void UnloadScene(int sceneId)
		{
			SceneManager.UnloadScene(sceneId);
		}
		#endregion
	}
}
