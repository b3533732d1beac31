/*
 * Displays an assertion line as text plus a sprite, and the two setters write straight into the
 * assigned Text and Image components.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace G2.Hellink.view.go
{
    public class AssertionLineView : View
    {

        public Text text;
        public Image image;

        public string Text
        {
            set
            {
                text.text = value;
            }
        }

        public Sprite Image
        {
            set
            {
                image.sprite = value;
            }
        }
        
    
    }

}
