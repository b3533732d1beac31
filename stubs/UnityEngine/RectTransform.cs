// Stands in for Unity's RectTransform and RectTransformUtility: anchors, pivot, sizeDelta,
// anchoredPosition, offsets, rect and world corners, with Unity's layout math. A root Canvas that
// is not in world space covers the screen (one world unit = one screen pixel, scaled by the
// canvas' scale factor). When a rect's size changes, OnRectTransformDimensionsChange is sent to the
// components of that object (and of any child whose size follows), as Unity does. Not a renderer.
using System;
using UnityStandIn;

namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		Vector2 min = new Vector2(0.5f, 0.5f), max = new Vector2(0.5f, 0.5f), piv = new Vector2(0.5f, 0.5f);
		Vector2 anchored, size = new Vector2(100, 100);
		internal Vector2 lastSize = new Vector2(100, 100);   // the size last reported

		// The screen-covering size and scale of a root screen-space canvas, or false.
		bool Driven(out Vector2 screenSize, out float scale)
		{
			var canvas = go?.GetComponent<Canvas>();
			if (canvas == null || !canvas.isRootCanvas || canvas.renderMode == RenderMode.WorldSpace) { screenSize = default; scale = 1; return false; }
			scale = canvas.scaleFactor;
			screenSize = new Vector2(Screen.width, Screen.height) / scale;
			return true;
		}
		Rect ParentRect => parentT is RectTransform p ? p.rect : new Rect();
		Vector2 AnchorRef
		{
			get { var p = ParentRect; return p.position + Vector2.Scale(p.size, min + Vector2.Scale(max - min, piv)); }
		}
		void Changed() => Engine.CheckRects(this);

		internal override Vector3 LocalPos
		{
			get
			{
				if (Driven(out var s, out _)) return new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
				var p = AnchorRef + anchored;
				return new Vector3(p.x, p.y, localPos.z);
			}
			set { anchored = (Vector2)value - AnchorRef; localPos.z = value.z; }
		}
		internal override Vector3 LocalScale
		{
			get => Driven(out _, out var k) ? new Vector3(k, k, k) : base.LocalScale;
			set => base.LocalScale = value;
		}

		internal override void CopyFrom(Transform s)
		{
			base.CopyFrom(s);
			if (s is RectTransform r) { min = r.min; max = r.max; piv = r.piv; anchored = r.anchored; size = r.size; lastSize = r.lastSize; }
		}

		public Rect rect
		{
			get
			{
				var s = Driven(out var screen, out _) ? screen : Vector2.Scale(ParentRect.size, max - min) + size;
				return new Rect(Vector2.Scale(piv, s) * -1, s);
			}
		}
		public Vector2 anchorMin { get => min; set { min = value; Changed(); } }
		public Vector2 anchorMax { get => max; set { max = value; Changed(); } }
		public Vector2 pivot { get => piv; set => piv = value; }
		public Vector2 anchoredPosition { get => anchored; set => anchored = value; }
		public Vector2 sizeDelta { get => size; set { size = value; Changed(); } }
		public Vector2 offsetMin
		{
			get => anchored - Vector2.Scale(size, piv);
			set
			{
				var d = value - offsetMin;
				size -= d; anchored += Vector2.Scale(d, Vector2.one - piv);
				Changed();
			}
		}
		public Vector2 offsetMax
		{
			get => anchored + Vector2.Scale(size, Vector2.one - piv);
			set
			{
				var d = value - offsetMax;
				size += d; anchored += Vector2.Scale(d, piv);
				Changed();
			}
		}
		void GetLocalCorners(Vector3[] corners)
		{
			var r = rect;
			corners[0] = new Vector3(r.xMin, r.yMin); corners[1] = new Vector3(r.xMin, r.yMax);
			corners[2] = new Vector3(r.xMax, r.yMax); corners[3] = new Vector3(r.xMax, r.yMin);
		}
		public void GetWorldCorners(Vector3[] corners)
		{
			GetLocalCorners(corners);
			for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
		}
		/// <summary>The rect in world space; under a screen-space canvas that is screen pixels.</summary>
		internal Rect WorldRect()
		{
			var c = new Vector3[4];
			GetWorldCorners(c);
			return Rect.MinMaxRect(Math.Min(c[0].x, c[2].x), Math.Min(c[0].y, c[2].y), Math.Max(c[0].x, c[2].x), Math.Max(c[0].y, c[2].y));
		}
	}

	[Flags]
	public enum DrivenTransformProperties { None = 0, AnchorMinX = 2, AnchorMinY = 4, AnchorMaxX = 8, AnchorMaxY = 16, PivotX = 256, PivotY = 512,
		AnchorMin = AnchorMinX | AnchorMinY, AnchorMax = AnchorMaxX | AnchorMaxY, Pivot = PivotX | PivotY }

	/// <summary>Marks rect properties as driven by a component; in Unity this only locks them in the editor.</summary>
	public struct DrivenRectTransformTracker
	{
		public void Add(Object driver, RectTransform rectTransform, DrivenTransformProperties drivenProperties) { }
		public void Clear() { }
	}

	public static class RectTransformUtility
	{
		/// <summary>
		/// Screen-space canvases map world units to screen pixels, so the camera only matters for
		/// rects under a world-space canvas, which are projected through it.
		/// </summary>
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam = null)
		{
			var canvas = rect.GetComponentInParent<Canvas>();
			if (cam != null && canvas != null && canvas.rootCanvas.renderMode == RenderMode.WorldSpace)
				screenPoint = cam.ScreenToWorldPoint(screenPoint);
			return rect.WorldRect().Contains(screenPoint);
		}
	}
}
