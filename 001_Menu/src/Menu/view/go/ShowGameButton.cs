/*
 * Dispatches its parameterless Click signal on pointer click, with no sound played.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;


namespace Menu.view.go
{
	public class ShowGameButton : View, IPointerClickHandler
	{
		public Signal Click = new Signal();
		
		
		public void OnPointerClick (PointerEventData eventData)
		{
			Click.Dispatch();
		}
	}
}
