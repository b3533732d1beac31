/*
 * Keeps a windowed player at a fixed width-to-height ratio. Awake can size the window once from
 * the monitor resolution, less a margin. Start records the current size. Update waits until a
 * resize has stopped for a cooldown measured in unscaled time, then resizes the window so the
 * dimension the user changed sets the other one through targetScreenRatio.
 */
using System;
using UnityEngine;

namespace Misalia.UIResponsiveKit
{
    public class AutoWindowResize : MonoBehaviour
    {
        public float targetScreenRatio = 0.5625f;
        [Space]
        [SerializeField] private bool dontDestroyOnLoad = true;
        [SerializeField] private bool autoFillScreenAtAwake = true;
        public float cooldownBeforeApplyingRatio = 0.1f;
        [Range(0, 1)] public float heightMargin = 0.15f;

        [Space]
        [Range(0, 1)] public float widthMargin = 0;

        private Vector2Int _applyedWindowResolution;
        private Vector2Int _actualWindowResolution;
        private float _cooldownBeforeApply = 0.0f;


        private void Awake()
        {
            // In fullscreen the object is neither kept across scene loads nor sized at startup.
            if (Screen.fullScreen)
                return;

            if (dontDestroyOnLoad)
                DontDestroyOnLoad(gameObject);

            if (!autoFillScreenAtAwake)
                return;

            var currentRes = Screen.currentResolution;

            int resHeight, resWidth;
            // A monitor wider than the ratio is limited by its height. For example, 1920x1080 with
            // the defaults gives a height of (int)(1080*0.85)=918 and a width of
            // (int)(918*0.5625)=516.
            if ((float) currentRes.width / currentRes.height >= targetScreenRatio)
            {
                resHeight = (int) (currentRes.height * (1 - heightMargin));
                resWidth = (int) (resHeight * targetScreenRatio);
            }
            else
            {
                resWidth = (int) (currentRes.width * (1 - widthMargin));
                resHeight = (int) (resWidth / targetScreenRatio);
            }

            Screen.SetResolution(resWidth, resHeight, false);
        }

        private void Start()
        {
            _actualWindowResolution = _applyedWindowResolution = new Vector2Int(Screen.width, Screen.height);
        }

        private void Update()
        {
            if (cooldownBeforeApplyingRatio > 0)
            {
                // On each frame where the size still differs from the last size seen, the timer
                // restarts, so a drag is corrected only after it pauses for the full cooldown.
                // With a cooldown of zero or less the timer is never armed and no correction runs.
                if (_actualWindowResolution.x != Screen.width || _actualWindowResolution.y != Screen.height)
                {
                    _cooldownBeforeApply = cooldownBeforeApplyingRatio;
                    _actualWindowResolution = new Vector2Int(Screen.width, Screen.height);
                    return;
                }
            }

            if (_cooldownBeforeApply > 0)
            {
                // Unscaled time keeps the countdown running when Time.timeScale is 0.
                _cooldownBeforeApply -= Time.unscaledDeltaTime;
                if (_cooldownBeforeApply > 0)
                    return;
            }
            else
            {
                return;
            }


            int resHeight, resWidth;
            // A height change takes precedence over a width change. Height is clamped between 10%
            // and 100% of the monitor height, so a 600-pixel height on a 1080 monitor gives
            // 337x600.
            if (_applyedWindowResolution.y != Screen.height)
            {
                var maxRes = Screen.currentResolution;

                resHeight = maxRes.height;
                var targetHeight = (int) Mathf.Clamp(Screen.height, resHeight * 0.1f, resHeight);
                var targetWidth = (int) (targetHeight * targetScreenRatio);

                Screen.SetResolution(targetWidth, targetHeight, false);


                // Storing the written size as both applied and seen stops later frames from
                // reading it as a new user resize.
                _actualWindowResolution = _applyedWindowResolution = new Vector2Int(targetWidth, targetHeight);
            }
            else if (_applyedWindowResolution.x != Screen.width)
            {
                var maxRes = Screen.currentResolution;

                resWidth = maxRes.width;
                // Width is held between 10% of the monitor width and the most that fits the
                // monitor in both directions, then height is derived from it.
                var targetWidth = (int) Mathf.Clamp(Screen.width, resWidth * 0.1f, Mathf.Min(resWidth, maxRes.height * targetScreenRatio));
                var targetHeight = (int) (targetWidth / targetScreenRatio);

                Screen.SetResolution(targetWidth, targetHeight, false);

                _actualWindowResolution = _applyedWindowResolution = new Vector2Int(targetWidth, targetHeight);
            }
        }
    }
}
