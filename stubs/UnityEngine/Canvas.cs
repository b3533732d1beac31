// Stands in for Unity's Canvas, CanvasGroup and CanvasRenderer: the canvas tree (root canvas,
// scale factor from a CanvasScaler), group alpha/interactable/blocksRaycasts and the renderer's
// mesh and alpha. Nothing is drawn.
using System;
using UnityEngine.UI;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		float factor = 1;
		public RenderMode renderMode { get; set; }
		public int sortingOrder { get; set; }
		Canvas Parent
		{
			get
			{
				for (var t = transform.parent; t != null; t = t.parent)
					if (t.gameObject.GetComponent(typeof(Canvas)) is Canvas c) return c;
				return null;
			}
		}
		public bool isRootCanvas => Parent == null;
		public Canvas rootCanvas => Parent?.rootCanvas ?? this;
		/// <summary>From the CanvasScaler on a root canvas, else as set.</summary>
		public float scaleFactor
		{
			get
			{
				var scaler = isRootCanvas ? GetComponent<CanvasScaler>() : null;
				return scaler != null && scaler.enabled ? scaler.ScaleFactor() : factor;
			}
			set => factor = value;
		}

		/// <summary>Raised each frame after LateUpdate, before the canvases would be drawn.</summary>
		public static event Action willRenderCanvases;
		internal static void SendWillRenderCanvases()
		{
			foreach (Action a in willRenderCanvases?.GetInvocationList() ?? new Delegate[0]) UnityStandIn.Engine.Guard(a);
		}
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}

	public sealed class CanvasRenderer : Component
	{
		public Mesh mesh { get; private set; }
		public void SetMesh(Mesh m) => mesh = m;
	}
}
