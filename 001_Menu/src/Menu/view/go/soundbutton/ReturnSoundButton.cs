/*
 * Plays the menu return sound on pointer click; it dispatches no signal.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Menu.view.go.soundbutton
{
	public class ReturnSoundButton : MonoBehaviour, IPointerClickHandler
	{
		public void OnPointerClick (PointerEventData eventData)
		{
			Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.Menu_Retour);
		}
	}
}
