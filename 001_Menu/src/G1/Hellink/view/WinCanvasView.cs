/*
 * Holds the win screen's labels and continue button. Initialize wires the button and hides the
 * canvas, and Active shows or hides the whole GameObject. Each button press dispatches click
 * before playing the exit sound.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace G1.Hellink.view
{
    public class WinCanvasView : View
    {
        public Button continueButton;

        public TextMeshProUGUI scoreText;

        public TextMeshProUGUI timeText;

        public TextMeshProUGUI articlesText;

        public TextMeshProUGUI faultsText;

        public TextMeshProUGUI chapterTitle;

        public TextMeshProUGUI chapterNumber;

        /// <summary>
        /// Reads activeSelf, so it reports this object's own flag even if a parent is inactive.
        /// </summary>
        public bool Active
        {
            get
            {
                return base.gameObject.activeSelf;
            }
            set
            {
                base.gameObject.SetActive(value);
            }
        }

        internal Signal click = new Signal();

        [PostConstruct]
        public void Initialize()
        {
            continueButton.onClick.AddListener(ButtonClick);
            Active = false;
        }

        private void ButtonClick()
        {
            click.Dispatch();
            Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G1_ExitG1);
        }
    }
}
