// Stands in for Unity's CanvasScaler and HorizontalLayoutGroup (UnityEngine.UI). The scaler
// gives its root canvas a scale factor with Unity's formulas (constant pixel size, or scale
// with screen size matching width/height on a log scale, expanding or shrinking).
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(Canvas))]
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
		public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
		[SerializeField] ScaleMode m_UiScaleMode;
		[SerializeField] float m_ScaleFactor = 1;
		[SerializeField] Vector2 m_ReferenceResolution = new Vector2(800, 600);
		[SerializeField] ScreenMatchMode m_ScreenMatchMode;
		[SerializeField] float m_MatchWidthOrHeight;
		public ScaleMode uiScaleMode { get => m_UiScaleMode; set => m_UiScaleMode = value; }
		public float scaleFactor { get => m_ScaleFactor; set => m_ScaleFactor = Math.Max(0.01f, value); }
		public Vector2 referenceResolution { get => m_ReferenceResolution; set => m_ReferenceResolution = value; }
		public ScreenMatchMode screenMatchMode { get => m_ScreenMatchMode; set => m_ScreenMatchMode = value; }
		public float matchWidthOrHeight { get => m_MatchWidthOrHeight; set => m_MatchWidthOrHeight = value; }

		internal float ScaleFactor()
		{
			if (m_UiScaleMode != ScaleMode.ScaleWithScreenSize) return m_ScaleFactor;
			float w = Screen.width / m_ReferenceResolution.x, h = Screen.height / m_ReferenceResolution.y;
			switch (m_ScreenMatchMode)
			{
				case ScreenMatchMode.Expand: return Math.Min(w, h);
				case ScreenMatchMode.Shrink: return Math.Max(w, h);
				default:
					var log = Mathf.Lerp((float)Math.Log(w, 2), (float)Math.Log(h, 2), m_MatchWidthOrHeight);
					return (float)Math.Pow(2, log);
			}
		}
	}

	public abstract class LayoutGroup : UIBehaviour
	{
		public TextAnchor childAlignment { get; set; }
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing { get; set; }
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}
