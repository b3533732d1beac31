/*
 * Dispatches its parameterless Click signal on pointer click; no sound is played here.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;


namespace Menu.view.go
{
	public class ResetConfigButton : View, IPointerClickHandler
	{
		public Signal Click = new Signal();


		public void OnPointerClick (PointerEventData eventData)
		{
			Click.Dispatch();
		}
	}
}
