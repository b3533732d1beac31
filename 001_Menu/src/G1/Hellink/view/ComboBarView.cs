/*
 * Drives a combo bar through the Slider on its own GameObject, which is cached after injection. At
 * Start, it stretches the overlay to the mask's width so both cover the same span.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace G1.Hellink.view
{
    public class ComboBarView : View
    {
        public Image mask;

        public Image overlay;

        private Slider slider;

        public float ComboBarWidthPercentage
        {
            set
            {
                // The value is written as is, so the Slider's own minimum and maximum define the
                // accepted range.
                slider.value = value;
            }
        }

        [PostConstruct]
        public void Initialize()
        {
            slider = base.gameObject.GetComponent<Slider>();
        }

        protected override void Start()
        {
            base.Start();
            Vector2 sizeDelta = overlay.GetComponent<RectTransform>().sizeDelta;
            overlay.GetComponent<RectTransform>().sizeDelta = new Vector2(mask.GetComponent<RectTransform>().rect.width, sizeDelta.y);
        }
    }
}
