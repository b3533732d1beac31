/*
 * Shows an article provider's logo and title. The logo path is loaded as a Sprite from Resources,
 * and each title change replays the title's open animation from its first frame.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace G1.Hellink.view
{
    public class ArticleTitleView : View
    {
        public Image LogoImage;

        public Text TitleText;

        public string Logo
        {
            set
            {
                LogoImage.sprite = Resources.Load<Sprite>(value);
            }
        }

        public string Text
        {
            set
            {
                TitleText.text = value;
                base.gameObject.GetComponent<Animator>().enabled = true;
                GetComponent<Animator>().Play("ArticleTitleText_Open", -1, 0f);
            }
        }
    }
}
