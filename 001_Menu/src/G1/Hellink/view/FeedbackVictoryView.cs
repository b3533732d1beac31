/*
 * Exposes the victory feedback button as a click signal, wired after injection. Each press
 * dispatches click before playing the last-word success sound, and Disable hides the GameObject.
 */
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace G1.Hellink.view
{
    public class FeedbackVictoryView : View
    {
        public Button button;

        internal Signal click = new Signal();

        [PostConstruct]
        public void Initialize()
        {
            button.onClick.AddListener(ButtonClick);
        }

        private void ButtonClick()
        {
            click.Dispatch();
            Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G1_Reussite_DernierMot);
        }

        public void Disable()
        {
            base.gameObject.SetActive(value: false);
        }
    }
}
