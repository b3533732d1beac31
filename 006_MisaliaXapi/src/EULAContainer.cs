using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Misalia.Xapi
{
    /// <summary>
    /// The consent dialog's panel: the policy text and the two answer buttons, each with a text
    /// label among its children.
    /// </summary>
    public class EULAContainer : MonoBehaviour
    {
        public TextMeshProUGUI descriptionText;
        public Button acceptButton;
        public Button declineButton;
    }
}
