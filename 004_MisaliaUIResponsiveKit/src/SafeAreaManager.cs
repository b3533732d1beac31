/*
 * Publishes changes of Screen.safeArea through UpdatedSafeArea, reached via a static Instance that
 * the last constructed manager sets. Update flags a change when the current area differs from the
 * stored one. On the next frame it fires the event with the area current at that moment and stores
 * it.
 */
using UnityEngine;

namespace Misalia.UIResponsiveKit
{
    public class SafeAreaManager : MonoBehaviour
    {
        public static SafeAreaManager Instance = null;

        private Rect _lastSafeArea;

        private bool _needUpdateSafeArea = false;

        public delegate void SafeAreaUpdate(Rect safeArea);

        public event SafeAreaUpdate UpdatedSafeArea;

        public SafeAreaManager()
        {
            Instance = this;
        }

        public void OnEnable()
        {
            _lastSafeArea = Screen.safeArea;
        }

        public void Update()
        {
            if (_needUpdateSafeArea)
            {
                //Invok updated safe area
                UpdatedSafeArea?.Invoke(Screen.safeArea);
                _lastSafeArea = Screen.safeArea;
                _needUpdateSafeArea = false;
            }

            if (_lastSafeArea != Screen.safeArea)
            {
                _needUpdateSafeArea = true;
            }
        }
    }
}
