/*
 * Shows a question line in a legacy UI Text, a TextMesh Pro label, or both. It writes to whichever
 * is assigned and skips the other.
 */
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace G1.Hellink.view
{
    public class QuestionLineView : View
    {
        public Text text;

        public TMPro.TextMeshProUGUI _TMPtext;

        public Image image;

        public string Text
        {
            set
            {
                if (text != null)
                {
                    text.text = value;
                }
                if (_TMPtext != null)
                {
                    _TMPtext.text = value;
                }
            }
        }

        public string Texture
        {
            set
            {
            }
        }
    }
}
