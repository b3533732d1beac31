/*
 * Moves the edges of a RectTransform inward by the screen's unsafe margins. Initialize captures
 * the starting edges, as anchors or, with factorByRootCanvas, as offsets. ApplySafeArea turns the
 * safe rect into per-side margins in the same unit and adds the chosen margin to each starting
 * edge. It runs on enable and, while enabled, on each UpdatedSafeArea event, but only if
 * SafeAreaManager.Instance exists when OnEnable subscribes.
 */
using UnityEngine;

namespace Misalia.UIResponsiveKit
{
    [RequireComponent(typeof(RectTransform)), DisallowMultipleComponent]
    public class SafeAreaMargin : MonoBehaviour
    {
        [SerializeField, Tooltip("Process margin with more precision, but it's heavier")]
        private bool factorByRootCanvas;

        public bool FactorByRootCanvas
        {
            get => factorByRootCanvas;
            set => factorByRootCanvas = value;
        }


        [SerializeField, Tooltip("Give margin a default value. Smaller unsafe area than default margin will be ignored.")]
        private bool useDefaultMargin = false;

        public bool UseDefaultMargin
        {
            get => useDefaultMargin;
            set => useDefaultMargin = value;
        }

        /// <summary>
        /// Each anchor field picks which margin, if any, is added to that side's edge, and a side
        /// may follow the opposite side's margin.
        /// </summary>
        [Space] public VerticalMargin topAnchor;
        public float topDefaultMargin;

        public VerticalMargin bottomAnchor;
        public float bottomDefaultMargin;

        public HorizontalMargin leftAnchor;
        public float leftDefaultMargin;

        public HorizontalMargin rightAnchor;
        public float rightDefaultMargin;

        /// <summary>
        /// These baselines come from Initialize or from SetMinAnchor/SetMaxAnchor. Every apply
        /// starts from them, so repeated calls do not accumulate.
        /// </summary>
        private Vector2 _defaultMin;
        private Vector2 _defaultMax;

        private RectTransform _myRectTransform;
        private Canvas _rootCanvas;

        private bool _isInitialized = false;

        //Mutable Cache data, for optimize
        private float _topMargin;
        private float _rightMargin;
        private float _bottomMargin;
        private float _leftMargin;

        private Vector2 _safeAreaAnchorMin;
        private Vector2 _safeAreaAnchorMax;
        private float _scaleFactor;

        public enum VerticalMargin
        {
            DontMove,
            MoveWithTopMargin,
            MoveWithBottomMargin
        }

        public enum HorizontalMargin
        {
            DontMove,
            MoveWithLeftMargin,
            MoveWithRightMargin
        }

        private void OnEnable()
        {
            if (!_isInitialized)
                Initialize();

            SafeAreaManager manager = SafeAreaManager.Instance;
            if (manager != null)
                manager.UpdatedSafeArea += ApplySafeArea;
            ApplySafeArea(Screen.safeArea);
        }

        private void OnDisable()
        {
            SafeAreaManager manager = SafeAreaManager.Instance;
            if (manager != null)
                manager.UpdatedSafeArea -= ApplySafeArea;
        }

        #region RectBehaviour

        /// <summary>
        /// Min and Max use offsets in canvas units when factorByRootCanvas is set and normalized
        /// anchors otherwise. The margins must be computed in the matching unit, and the defaults
        /// are captured in whichever unit is active when Initialize runs.
        /// </summary>
        private Vector2 Min
        {
            get => factorByRootCanvas ? _myRectTransform.offsetMin : _myRectTransform.anchorMin;
            set
            {
                if (factorByRootCanvas)
                    _myRectTransform.offsetMin = value;
                else
                    _myRectTransform.anchorMin = value;
            }
        }

        private Vector2 Max
        {
            get => factorByRootCanvas ? _myRectTransform.offsetMax : _myRectTransform.anchorMax;
            set
            {
                if (factorByRootCanvas)
                    _myRectTransform.offsetMax = value;
                else
                    _myRectTransform.anchorMax = value;
            }
        }

        #endregion

        public void Initialize()
        {
            _myRectTransform = GetComponent<RectTransform>();
            if (factorByRootCanvas)
                _rootCanvas = GetComponentInParent<Canvas>().rootCanvas;

            _defaultMin = Min;
            _defaultMax = Max;

            _isInitialized = true;
        }

        public void ApplySafeArea()
        {
            ApplySafeArea(Screen.safeArea);
        }

        public void ApplySafeArea(Rect safeArea)
        {
            // Initializing on demand covers calls that arrive before OnEnable.
            if (!_isInitialized)
                Initialize();

            _safeAreaAnchorMin = safeArea.position;
            _safeAreaAnchorMax = safeArea.position + safeArea.size;

            if (factorByRootCanvas)
            {
                // The root canvas is fetched here when factorByRootCanvas was switched on after
                // Initialize ran.
                if (_rootCanvas == null)
                    _rootCanvas = GetComponentInParent<Canvas>().rootCanvas;
                _scaleFactor = _rootCanvas.scaleFactor;
            }

            // Top and right become negative distances from the screen edge to the safe edge, while
            // bottom and left are positive. In anchor mode, a 2340-pixel-high screen with a safe
            // area from y 100 to 2250 gives bottom 100/2340≈0.043 and top -(1-2250/2340)≈-0.038.
            // In offset mode with scale factor 2 it gives bottom 50 and top -(1170-1125)=-45.
            _topMargin = -((factorByRootCanvas ? Screen.height / _scaleFactor : 1) -
                           _safeAreaAnchorMax.y / (factorByRootCanvas ? _scaleFactor : Screen.height));
            _rightMargin = -((factorByRootCanvas ? Screen.width / _scaleFactor : 1) -
                             _safeAreaAnchorMax.x / (factorByRootCanvas ? _scaleFactor : Screen.width));
            _bottomMargin = _safeAreaAnchorMin.y / (factorByRootCanvas ? _scaleFactor : Screen.height);
            _leftMargin = _safeAreaAnchorMin.x / (factorByRootCanvas ? _scaleFactor : Screen.width);

            if (useDefaultMargin)
            {
                // A margin smaller in magnitude than its default becomes zero. A larger one moves
                // toward zero by the default, so bottom 0.05 with default 0.02 gives 0.03, and top
                // -0.05 gives -0.03.
                _topMargin = Mathf.Abs(_topMargin) < topDefaultMargin ? 0 : _topMargin + topDefaultMargin;
                _rightMargin = Mathf.Abs(_rightMargin) < rightDefaultMargin ? 0 : _rightMargin + rightDefaultMargin;
                _bottomMargin = Mathf.Abs(_bottomMargin) < bottomDefaultMargin ? 0 : _bottomMargin - bottomDefaultMargin;
                _leftMargin = Mathf.Abs(_leftMargin) < leftDefaultMargin ? 0 : _leftMargin - leftDefaultMargin;
            }

            Vector2 anchorMin = _defaultMin;
            Vector2 anchorMax = _defaultMax;

            anchorMin.x += GetHorizontalMargin(leftAnchor);
            anchorMin.y += GetVerticalMargin(bottomAnchor);

            anchorMax.x += GetHorizontalMargin(rightAnchor);
            anchorMax.y += GetVerticalMargin(topAnchor);

            Min = anchorMin;
            Max = anchorMax;
        }

        /// <summary>
        /// Returns 0 for DontMove.
        /// </summary>
        private float GetHorizontalMargin(HorizontalMargin margin)
        {
            switch (margin)
            {
                case HorizontalMargin.MoveWithLeftMargin:
                    return _leftMargin;
                case HorizontalMargin.MoveWithRightMargin:
                    return _rightMargin;
            }

            return 0;
        }

        private float GetVerticalMargin(VerticalMargin margin)
        {
            switch (margin)
            {
                case VerticalMargin.MoveWithTopMargin:
                    return _topMargin;
                case VerticalMargin.MoveWithBottomMargin:
                    return _bottomMargin;
            }

            return 0;
        }

        /// <summary>
        /// Only the baseline for the next apply changes; nothing moves until ApplySafeArea runs
        /// again.
        /// </summary>
        public void SetMaxAnchor(Vector2 anchor)
        {
            _defaultMax = anchor;
        }

        public void SetMinAnchor(Vector2 anchor)
        {
            _defaultMin = anchor;
        }
    }
}
