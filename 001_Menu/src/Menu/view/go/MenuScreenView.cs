/*
 * Menu screen view tagged with a ScreenType, whose Active property shows or hides its game object.
 * CheckUpdateAvailableResult logs the latest version reported by UpdateChecker. It shows the
 * update notice when that value is non-empty and differs from Application.version.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using Menu.constant;

namespace Menu.view.go
{
	public class MenuScreenView : View
	{
		public ScreenType Type = ScreenType.Null;
		
		
		public static bool IsPauseMenuActive;

		protected override void Start ()
		{
			base.Start ();
		}
		
		public bool Active
		{
			get
			{
				return gameObject.activeSelf;
			}
			set
			{
				gameObject.SetActive(value);
			}
		}

		public void CheckUpdateAvailableResult()
		{
			Debug.Log(Singleton<UpdateChecker>.Instance.lastVersionOnPortail);
			if(!string.IsNullOrEmpty(Singleton<UpdateChecker>.Instance.lastVersionOnPortail) 
			   && Singleton<UpdateChecker>.Instance.lastVersionOnPortail != Application.version)
				Singleton<UpdateWarningExplanation>.Instance.ShowUpdateAvailable();
		}
	}
}
