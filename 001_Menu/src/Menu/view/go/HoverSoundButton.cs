/*
 * Plays the highlight sound when the pointer enters, unless a Button on the same object is
 * non-interactable; without a Button it always plays.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Menu.view.go
{
	public class HoverSoundButton : MonoBehaviour, IPointerEnterHandler
	{

		public void OnPointerEnter(PointerEventData eventData)
		{

			if(GetComponent<Button>() != null)
			{
				if(!GetComponent<Button>().interactable)
					return;
			}
		

			Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.Menu_Highlight);
		}
	}
}
