/*
 * A panel with a title and a body text, both set through write-only properties, and a Click signal
 * that carries no arguments.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;

namespace G2.Hellink.view.go
{
    /// <summary>
    /// The search panel of the selected keyword: a title and the query's content.
    /// </summary>
    public class QueryView : View
    {
        public Signal Click = new Signal();

        public TextMeshProUGUI title;
        public TextMeshProUGUI text;

        public string Title
        {
            set
            {
                title.text = value;
            }
        }

        public string Text
        {
            set
            {
                text.text = value;
            }
        }

        /// <summary>
        /// Reads activeSelf, the object's own flag, so it can be true while a parent is inactive;
        /// setting it shows or hides the whole object.
        /// </summary>
        public bool Active
        {
            get
            {
                return gameObject.activeSelf;
            }
            set
            {
                gameObject.SetActive(value);
            }
        }
    }
}
