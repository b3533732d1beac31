using UnityEngine;
using UnityEngine.UI;

namespace Misalia.WebView.Tools
{
    /// <summary>
    /// The panel shown when a page fails to load; its close button closes the web view.
    /// </summary>
    public class ErrorPanelHandler : MonoBehaviour
    {
        [SerializeField]
        private Button _closeButton = null;

        public Button CloseButton => _closeButton;
    }
}
