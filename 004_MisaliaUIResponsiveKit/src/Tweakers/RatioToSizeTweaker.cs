/*
 * Sets one side of a RectTransform's sizeDelta from the safe area's width-to-height ratio and
 * keeps the other side at defaultSize. It applies on enable and on each UpdatedSafeArea event
 * while enabled. Reset fills rectTransform and defaultSize from the component on the same object.
 */
using UnityEngine;

namespace Misalia.UIResponsiveKit.Tweakers
{
    [RequireComponent(typeof(RectTransform))]
    public class RatioToSizeTweaker : MonoBehaviour
    {
        [SerializeField] private SizeTweakerAxis axis = SizeTweakerAxis.Vertical;
        [SerializeField] private RectTransform rectTransform = null;
        [SerializeField] private Vector2 defaultSize = default;

        [Space]
        [SerializeField] private Vector2 screenRatioRange = new Vector2(0.625f, 1.6f);
        [SerializeField] private Vector2 sizeRange = new Vector2(100, 200);
        
        private void Reset()
        {
            rectTransform = GetComponent<RectTransform>();
            if (!rectTransform)
                return;

            defaultSize = rectTransform.sizeDelta;
        }

        private void OnEnable()
        {
            var safeAreaManager = SafeAreaManager.Instance;
            // Subscription happens only if the manager exists at enable time, but the initial
            // apply below always runs.
            if (safeAreaManager != null)
                safeAreaManager.UpdatedSafeArea += TweakSize;

            TweakSize(Screen.safeArea);
        }

        private void OnDisable()
        {
            var safeAreaManager = SafeAreaManager.Instance;
            if (safeAreaManager != null)
                safeAreaManager.UpdatedSafeArea -= TweakSize;
        }

        private void TweakSize(Rect safeScreenRect)
        {
            var ratio = safeScreenRect.width / safeScreenRect.height;
            
            // Vertical changes height and keeps the default width, and Horizontal does the
            // reverse.
            var isVertical = axis == SizeTweakerAxis.Vertical;
            rectTransform.sizeDelta = new Vector2(isVertical ? defaultSize.x : ClampedRemapSize(ratio),
                isVertical ? ClampedRemapSize(ratio) : defaultSize.y);
        }

        /// <summary>
        /// Maps the ratio linearly from screenRatioRange onto sizeRange, clamped at both ends. With
        /// the defaults, ratio 1.0 gives 100+0.375*100/0.975≈138.5, and any ratio at or below 0.625
        /// gives 100.
        /// </summary>
        private float ClampedRemapSize(float ratio)
        {
            var a = screenRatioRange.x;
            var b = screenRatioRange.y;
            var A = sizeRange.x;
            var B = sizeRange.y;

            if (ratio <= a)
                return A;
            if (ratio >= b)
                return B;

            var t = (ratio - a) * (B - A) / (b - a);
            return A + t;
        }
    }
}
