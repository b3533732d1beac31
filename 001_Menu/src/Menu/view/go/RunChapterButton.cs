/*
 * Chapter button view: a ChapterId of -1 or below means no chapter is assigned, and clicks are
 * ignored. Otherwise a click plays the final validation sound and dispatches the id as a uint.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;


namespace Menu.view.go
{
	public class RunChapterButton : View, IPointerClickHandler
	{
		public int ChapterId = -1;
		public Signal<uint> Click = new Signal<uint>();

		protected override void Start ()
		{
			base.Start ();

		}
		public void OnPointerClick (PointerEventData eventData)
		{
			if(ChapterId <= -1)
				return;

			Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.Menu_ValidationFinale);

			Click.Dispatch((uint)ChapterId);
		}
		
	}
}
