/*
 * Tutorial button view: a click plays the final validation sound and dispatches Click with no
 * argument. The tutorial kind is held separately in the public Type field.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using MenuConstant = Menu.constant;
using System;


namespace Menu.view.go
{
	public class RunTutorialButton : View, IPointerClickHandler
	{
		public MenuConstant.TutorialScreenType Type;
		public Signal Click = new Signal();

		
		public void OnPointerClick (PointerEventData eventData)
		{
			Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.Menu_ValidationFinale);

			Click.Dispatch();
		}
	}
}
