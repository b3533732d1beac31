/*
 * Reads and writes the Text component on its own GameObject. The component is looked up once after
 * injection and reused for every get and set.
 */
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace G1.Hellink.view
{
    public class RemainingKeywordsView : View
    {
        private Text text;

        public string Text
        {
            get
            {
                return text.text;
            }
            set
            {
                text.text = value;
            }
        }

        [PostConstruct]
        public void Initialize()
        {
            text = base.gameObject.GetComponent<Text>();
        }
    }
}
