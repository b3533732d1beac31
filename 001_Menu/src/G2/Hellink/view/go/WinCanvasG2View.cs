/*
 * Holds the end-of-chapter screen's text fields and continue button. A continue click plays the
 * exit sound and then dispatches click, and Disable deactivates the whole object.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace G2.Hellink.view.go
{
	public class WinCanvasG2View : View
	{
		internal Signal click = new Signal();
		public Button continueButton;

		public TextMeshProUGUI timeText;
		public TextMeshProUGUI inconsistencyText;
		public TextMeshProUGUI faultsText;
		public TextMeshProUGUI chapterTitle;
		public TextMeshProUGUI chapterNumber;

		[PostConstruct]
		public void Initialize ()
		{
			// Runs once after injection, so the listener is attached a single time.
			continueButton.onClick.AddListener( ButtonClick );
		}

		void ButtonClick ()
		{
			Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G2_ExitG2);
			click.Dispatch();
		}

		public void Disable ()
		{
			this.gameObject.SetActive( false );
		}
	}
}
