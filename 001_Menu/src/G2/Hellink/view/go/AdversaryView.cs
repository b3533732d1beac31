using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace G2.Hellink.view.go
{
    /// <summary>
    /// Shows the adversary's current line.
    /// </summary>
    public class AdversaryView : View
    {
        public Text text;

        public string Text
        {
            set
            {
                text.text = value;
            }
        }
    }
}
