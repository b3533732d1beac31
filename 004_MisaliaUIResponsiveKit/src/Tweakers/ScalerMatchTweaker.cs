/*
 * Sets CanvasScaler.matchWidthOrHeight from the safe area's width-to-height ratio, on enable and
 * on each UpdatedSafeArea event while enabled. Reset picks up the CanvasScaler on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Misalia.UIResponsiveKit.Tweakers
{
    [RequireComponent(typeof(CanvasScaler))]
    public class ScalerMatchTweaker : MonoBehaviour
    {
        [SerializeField] private CanvasScaler canvasScaler = null;

        [Space, SerializeField] private Vector2 screenRatioRange = new Vector2(0.625f, 1.6f);
        [SerializeField] private Vector2 matchRange = new Vector2(0.5f, 1f);
        
        private void Reset()
        {
            canvasScaler = GetComponent<CanvasScaler>();
        }

        private void OnEnable()
        {
            var safeAreaManager = SafeAreaManager.Instance;
            // Subscription needs SafeAreaManager.Instance to exist when this is enabled.
            if (safeAreaManager != null)
                safeAreaManager.UpdatedSafeArea += TweakMatch;

            TweakMatch(Screen.safeArea);
        }

        private void OnDisable()
        {
            var safeAreaManager = SafeAreaManager.Instance;
            if (safeAreaManager != null)
                safeAreaManager.UpdatedSafeArea -= TweakMatch;
        }

        private void TweakMatch(Rect safeScreenRect)
        {
            var ratio = safeScreenRect.width / safeScreenRect.height;
            canvasScaler.matchWidthOrHeight = ClampedRemapMatch(ratio);
        }

        /// <summary>
        /// Maps the ratio linearly from screenRatioRange onto matchRange, clamped at both ends.
        /// With the defaults, ratio 1.0 gives 0.5+0.375*0.5/0.975≈0.69, and any ratio at or above
        /// 1.6 gives 1.
        /// </summary>
        private float ClampedRemapMatch(float ratio)
        {
            var a = screenRatioRange.x;
            var b = screenRatioRange.y;
            var A = matchRange.x;
            var B = matchRange.y;

            if (ratio <= a)
                return A;
            if (ratio >= b)
                return B;
            
            var t = (ratio - a) * (B - A) / (b - a);
            return A + t;
        }
    }
}
