/*
 * New-game button view: a click plays the validation sound and then dispatches the parameterless
 * Click signal.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;


namespace Menu.view.go
{
	public class NewGameButton : View, IPointerClickHandler
	{
		public Signal Click = new Signal();

		
		public void OnPointerClick (PointerEventData eventData)
		{
			Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.Menu_Validation);

			Click.Dispatch();
		}
	}
}
