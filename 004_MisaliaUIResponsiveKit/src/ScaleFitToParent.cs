/*
 * Scales a RectTransform uniformly so its rect fits inside (Small) or covers (Big) its parent's
 * rect, without changing its own size. ApplyScale runs on enable, on its own size change, on a
 * parent change, and when a RectTransformSpy forwards a size change. It marks anchors and pivot as
 * driven and sets all of them to the configured pivot point.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Misalia.UIResponsiveKit
{
    [ExecuteAlways]
    public class ScaleFitToParent : UIBehaviour, IRectTransformSpyListener
    {
        private RectTransform _rect;
        private RectTransform _parent;
        private DrivenRectTransformTracker _tracker;
        private bool _isPivotDirty = false;

        public enum ScaleMode
        {
            Small,
            Big
        }

        [SerializeField] private ScaleMode scaleMode;

        [SerializeField] private Vector2 pivot = new Vector2(0.5f, 0.5f);

        private RectTransform RectTransform
        {
            get
            {
                if (_rect == null) _rect = GetComponent<RectTransform>();
                return _rect;
            }
        }

        private RectTransform ParentRectTransform
        {
            get
            {
                if (_parent == null && transform.parent != null)
                    _parent = transform.parent.gameObject.GetComponent<RectTransform>();

                return _parent;
            }
        }

        protected override void OnEnable()
        {
            ApplyScale();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            ApplyScale();
        }

        protected override void OnTransformParentChanged()
        {
            // Clearing the cache makes the ParentRectTransform getter look up the new parent.
            _parent = null;
            ApplyScale();
        }

        public void OnRectTransformDimensionsTrigger()
        {
            ApplyScale();
        }

        public void ApplyScale(bool editRectTransform = true)
        {
            _tracker = new DrivenRectTransformTracker();
            _tracker.Clear();

            if (!isActiveAndEnabled) return;

            _tracker.Add(this, RectTransform,
                DrivenTransformProperties.AnchorMax | DrivenTransformProperties.AnchorMin |
                DrivenTransformProperties.Pivot);

            // With editRectTransform false, the pivot is left as it is and only flagged as dirty
            // for a later ApplyPivot.
            if (editRectTransform)
                ApplyPivot();
            else
                _isPivotDirty = true;

            Vector2 rectSize = RectTransform.rect.size;
            // Gives the ratio of parent size to own size for each axis. A parent of 800x600 and a
            // rect of 400x400 give (2, 1.5), so Small scales by 1.5 and Big by 2.
            Vector2 scaleFactors = ParentRectTransform.rect.size / rectSize;

            var axisUsed = scaleMode == ScaleMode.Big ? Mathf.Max(scaleFactors.x, scaleFactors.y) : Mathf.Min(scaleFactors.x, scaleFactors.y);

            RectTransform.localScale = Vector3.one * axisUsed;
        }

        public void ApplyPivot()
        {
            RectTransform.anchorMax = RectTransform.anchorMin = RectTransform.pivot = this.pivot;
            _isPivotDirty = false;
        }
    }
}
