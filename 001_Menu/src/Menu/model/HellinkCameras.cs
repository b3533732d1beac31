/*
 * Holds the menu scene's camera references and the current menu state as static values, so any
 * code can switch between game, menu, loading and pause. Assigning MenuContextView stores the menu
 * root object and takes the Camera on it or its nearest parent as MenuCamera. Assigning State
 * shows or hides that root, and enables the game camera with its CanvasGroup input only in InGame,
 * and the loader camera only in Loading.
 */
using UnityEngine;
using MenuConstant = Menu.constant;

namespace Menu.model
{
	public static class HellinkCameras
	{
		private static GameObject _menuContextView;

		public static Camera GameCamera { get; set; }
		public static Camera MenuCamera { get; private set; }
		public static Camera LoaderCamera { get; set; }

		public static GameObject MenuContextView
		{
			get
			{
				return _menuContextView;
			}
			
			set
			{
				_menuContextView = value;
				MenuCamera = value.GetComponentInParent<Camera>();
			}
		}

		private static MenuConstant.MenuStateEnum _state;
		public static bool IgnoreDialog = false;

		public static MenuConstant.MenuStateEnum State
		{	
			get
			{
				return _state;
			}
			set
			{	
				// Assigning the state it already has does nothing, so the switch and the camera
				// toggles run only on a real change.
				if(value != _state)
				{
					_state = value;
					bool gameMode = false;
					bool loaderMode = false;

					switch (value)
					{
					case MenuConstant.MenuStateEnum.InGame:
						// _menuContextView must already be set before any state change but Loading,
						// or the SetActive calls throw.
						_menuContextView.SetActive(false);
						gameMode = true;
						loaderMode = false;
						break;
					case MenuConstant.MenuStateEnum.Menu:
						_menuContextView.SetActive(true);
						gameMode = false;
						loaderMode = false;
						break;
					case MenuConstant.MenuStateEnum.Loading:
						// The loader sets Loading before the menu scene has set its context view.
						if(_menuContextView != null)
							_menuContextView.SetActive(false);
						gameMode = false;
						loaderMode = true;
						break;
					case MenuConstant.MenuStateEnum.InPause:
						_menuContextView.SetActive(true);
						gameMode = false;
						loaderMode = false;
						break;
					}

					// Menu and InPause both leave gameMode false, so the game camera and its input
					// stay off while paused. A null camera is skipped.
					if(GameCamera != null && GameCamera.enabled != gameMode)
					{
						GameCamera.enabled = gameMode;
						GameCamera.gameObject.GetComponent<CanvasGroup>().interactable = gameMode;
						GameCamera.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = gameMode;
					}

					if(LoaderCamera != null && LoaderCamera.enabled != loaderMode)
						LoaderCamera.enabled = loaderMode;
				}
			}
		}

		public static bool InPause
		{
			get
			{
				return State == MenuConstant.MenuStateEnum.InPause;
			}
		}
	}
}
