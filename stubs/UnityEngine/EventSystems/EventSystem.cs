// Stands in for Unity's UnityEngine.EventSystems: UIBehaviour, the event data types, the pointer
// handler interfaces and EventSystem. There is no input module: hosts and tests call the
// handlers (OnPointerClick...) as Unity's event system would. RaycastAll is a plain test of the
// pointer against the screen rects of active raycast-target Graphics, topmost first.
// Not a renderer.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityStandIn;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		protected virtual void OnRectTransformDimensionsChange() { }
		protected virtual void OnTransformParentChanged() { }
		public virtual bool IsActive() => isActiveAndEnabled;
	}

	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left, Right, Middle }
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { position = Input.mousePosition; }
		public InputButton button { get; set; }
		public Vector2 position { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
		public float distance;
		public int index;
		public int depth;
		public Vector2 screenPosition;
	}

	public class EventSystem : UIBehaviour
	{
		internal static EventSystem currentSystem;
		/// <summary>Always exists: made on first use (kept across scene loads) unless a scene holds one.</summary>
		public static EventSystem current
		{
			get
			{
				if (currentSystem == null)
				{
					var g = new GameObject("EventSystem");
					Object.DontDestroyOnLoad(g);
					currentSystem = g.AddComponent<EventSystem>();
				}
				return currentSystem;
			}
			set => currentSystem = value;
		}

		protected override void OnEnable() => currentSystem = this;

		public bool IsPointerOverGameObject()
		{
			var hits = new List<RaycastResult>();
			RaycastAll(new PointerEventData(this), hits);
			return hits.Count > 0;
		}

		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			var order = new Dictionary<GameObject, int>();
			foreach (var root in Engine.objects.Where(g => g.transform.parent == null))
				foreach (var g in Engine.Subtree(root)) order[g] = order.Count;
			var hits = Engine.AllObjects(typeof(Graphic), false).Cast<Graphic>()
				.Where(gr => gr.isActiveAndEnabled && gr.raycastTarget && gr.canvas != null && !Blocked(gr.transform)
					&& gr.rectTransform.WorldRect().Contains(eventData.position))
				.OrderByDescending(gr => gr.canvas.rootCanvas.sortingOrder).ThenByDescending(gr => order[gr.gameObject]).ToList();
			for (int i = 0; i < hits.Count; i++)
				raycastResults.Add(new RaycastResult
					{ gameObject = hits[i].gameObject, index = i, depth = order[hits[i].gameObject], screenPosition = eventData.position });
		}

		static bool Blocked(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				var g = t.GetComponent<CanvasGroup>();
				if (g != null && g.isActiveAndEnabled)
				{
					if (!g.blocksRaycasts) return true;
					if (g.ignoreParentGroups) return false;
				}
			}
			return false;
		}
	}
}
