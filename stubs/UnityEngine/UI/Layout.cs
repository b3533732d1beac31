// Stands in for Unity's CanvasScaler and HorizontalLayoutGroup (UnityEngine.UI). The scaler
// gives its root canvas a scale factor with Unity's formulas (constant pixel size, or scale
// with screen size matching width or height on a log scale). Not a renderer.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(Canvas))]
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
		[SerializeField] ScaleMode m_UiScaleMode;
		[SerializeField] float m_ScaleFactor = 1;
		[SerializeField] Vector2 m_ReferenceResolution = new Vector2(800, 600);
		[SerializeField] float m_MatchWidthOrHeight;
		public ScaleMode uiScaleMode { get => m_UiScaleMode; set => m_UiScaleMode = value; }
		public float scaleFactor { get => m_ScaleFactor; set => m_ScaleFactor = Math.Max(0.01f, value); }
		public Vector2 referenceResolution { get => m_ReferenceResolution; set => m_ReferenceResolution = value; }
		public float matchWidthOrHeight { get => m_MatchWidthOrHeight; set => m_MatchWidthOrHeight = value; }

		internal float ScaleFactor()
		{
			if (m_UiScaleMode != ScaleMode.ScaleWithScreenSize) return m_ScaleFactor;
			float w = Screen.width / m_ReferenceResolution.x, h = Screen.height / m_ReferenceResolution.y;
			var log = Mathf.Lerp((float)Math.Log(w, 2), (float)Math.Log(h, 2), m_MatchWidthOrHeight);
			return (float)Math.Pow(2, log);
		}
	}

	public abstract class LayoutGroup : UIBehaviour
	{
		[SerializeField] TextAnchor m_ChildAlignment;
		public TextAnchor childAlignment { get => m_ChildAlignment; set => m_ChildAlignment = value; }
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField] float m_Spacing;
		[SerializeField] bool m_ChildForceExpandWidth = true, m_ChildForceExpandHeight = true;
		public float spacing { get => m_Spacing; set => m_Spacing = value; }
		public bool childForceExpandWidth { get => m_ChildForceExpandWidth; set => m_ChildForceExpandWidth = value; }
		public bool childForceExpandHeight { get => m_ChildForceExpandHeight; set => m_ChildForceExpandHeight = value; }
	}

	/// <summary>
	/// Lays its active children out in a row, left to right, before the canvas is drawn (after
	/// LateUpdate): each keeps its own size; the row is placed by childAlignment and spacing.
	/// </summary>
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		protected override void OnEnable() => Canvas.willRenderCanvases += Layout;
		protected override void OnDisable() => Canvas.willRenderCanvases -= Layout;
		void Layout()
		{
			if (this == null) { Canvas.willRenderCanvases -= Layout; return; }
			var r = ((RectTransform)transform).rect;
			var kids = new System.Collections.Generic.List<RectTransform>();
			foreach (Transform t in transform) if (t.gameObject.activeSelf && t is RectTransform rt) kids.Add(rt);
			float total = spacing * Math.Max(0, kids.Count - 1);
			foreach (var k in kids) total += k.rect.width;
			int a = (int)childAlignment;
			float col = a % 3 / 2f, row = a / 3 / 2f;
			float x = r.xMin + (r.width - total) * col;
			foreach (var k in kids)
			{
				var s = k.rect.size;
				float y = r.yMin + (r.height - s.y) * (1 - row);
				k.localPosition = new Vector3(x + s.x * k.pivot.x, y + s.y * k.pivot.y, k.localPosition.z);
				x += s.x + spacing;
			}
		}
	}
}
