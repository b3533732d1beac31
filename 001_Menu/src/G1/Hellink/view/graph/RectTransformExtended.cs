using UnityEngine;

namespace G1.Hellink.view.graph
{
    /// <summary>
    /// Marks a rect placed through RteExtensionMethods.SetPosition.
    /// </summary>
    public class RectTransformExtended : MonoBehaviour
    {
    }
}
