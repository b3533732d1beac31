/*
 * Tutorial screen view with the fixed ScreenType.Tutorial and a TutorialScreenType field
 * defaulting to Null; Active shows or hides its game object.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using Menu.constant;

namespace Menu.view.go
{
	public class TutorialScreenView : View
	{
		public ScreenType Type = ScreenType.Tutorial;
		public TutorialScreenType TutorialType = TutorialScreenType.Null;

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

	}
}
