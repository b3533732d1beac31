using UnityEngine;

namespace G1.Hellink.view.graph
{
    public static class RteExtensionMethods
    {
        /// <summary>
        /// Example: in a 1000x500 parent, a 100x100 rect anchored at the centre with a centred
        /// pivot placed at (0, 0) gets the anchored position (-450, -200).
        /// </summary>
        public static void SetPosition(this RectTransform rect, Vector2 position, CoordinateSystem system)
        {
            Vector2 parentSize = ((RectTransform)rect.parent).rect.size;
            Vector2 anchor = Vector2.Scale(rect.anchorMin + Vector2.Scale(rect.anchorMax - rect.anchorMin, rect.pivot), parentSize);
            rect.anchoredPosition = position + Vector2.Scale(rect.pivot, rect.rect.size) - anchor;
        }
    }
}
