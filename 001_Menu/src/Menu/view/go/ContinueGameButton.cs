/*
 * Continue button view: a click plays the validation sound and dispatches Click only when
 * ActionButton is set and interactable. Setting Active toggles that interactivity and shows or
 * hides the parent object of the chapter title text.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;


namespace Menu.view.go
{
	public class ContinueGameButton : View, IPointerClickHandler
	{
		public Signal Click = new Signal();
		public Text ChapterTitleText;
		/// <summary>
		/// Ignored when no title Text is assigned.
		/// </summary>
		public string TitleText
		{
			set
			{
				if (ChapterTitleText == null)
					return;
				
				ChapterTitleText.text = value;
			}
			
		}
		
		public Button ActionButton;
		
		public void OnPointerClick (PointerEventData eventData)
		{
			if(ActionButton != null && ActionButton.interactable)
			{
				Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.Menu_Validation);
				Click.Dispatch();
			}
		}
		
		public bool Active
		{
			set
			{
				if(ActionButton != null)
					ActionButton.interactable = value;

				if(ChapterTitleText != null)
					ChapterTitleText.gameObject.transform.parent.gameObject.SetActive(value);
			}
		}
	}
}
