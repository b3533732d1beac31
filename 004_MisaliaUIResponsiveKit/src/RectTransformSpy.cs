/*
 * Forwards size changes of its own RectTransform to each IRectTransformSpyListener that
 * GetComponentsInChildren finds. Listeners are cached on enable when cacheChildrenOnEnable is set.
 * In edit mode, with caching off, or before any cache exists, they are looked up again on every
 * change, which picks up listeners added at runtime.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Misalia.UIResponsiveKit
{
    public interface IRectTransformSpyListener
    {
        void OnRectTransformDimensionsTrigger();
    }

    [ExecuteAlways]
    public class RectTransformSpy : UIBehaviour
    {
        [Tooltip("If you wish to add listener on runtime, disable this option.")] [SerializeField]
        private bool cacheChildrenOnEnable = true;

        private IRectTransformSpyListener[] _triggers;

        protected override void OnEnable()
        {
            base.OnEnable();

            if (cacheChildrenOnEnable) _triggers = GetComponentsInChildren<IRectTransformSpyListener>();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            var children = _triggers;

            if (!Application.isPlaying || !cacheChildrenOnEnable || children == null)
                children = GetComponentsInChildren<IRectTransformSpyListener>();

            if (children == null || children.Length == 0) return;
            foreach (var child in children)
            {
                child.OnRectTransformDimensionsTrigger();
            }
        }
    }
}
