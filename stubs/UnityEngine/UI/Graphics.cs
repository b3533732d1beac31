// Stands in for Unity's UnityEngine.UI graphics (Graphic, MaskableGraphic, Image, Text): they
// hold what they show (colour, sprite, text, material) for the game and tests to read. Nothing is
// drawn. Not a renderer.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform)), RequireComponent(typeof(CanvasRenderer))]
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;
		[SerializeField] Material m_Material;
		public virtual Color color { get => m_Color; set => m_Color = value; }
		public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
		/// <summary>
		/// Unity returns the default UI material when none is set; here the getter gives null.
		/// </summary>
		public virtual Material material { get => m_Material; set => m_Material = value; }
		public RectTransform rectTransform => (RectTransform)transform;
		public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
		public Canvas canvas
		{
			get
			{
				// Unity skips inactive or disabled Canvases; this loop takes the nearest Canvas
				// either way.
				for (var t = transform; t != null; t = t.parent)
					if (t.gameObject.GetComponent(typeof(Canvas)) is Canvas c) return c;
				return null;
			}
		}
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		[SerializeField] Sprite m_Sprite;
		[SerializeField] Type m_Type;
		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
		public Type type { get => m_Type; set => m_Type = value; }
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";
		[SerializeField] int m_FontSize = 14;
		public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
		public int fontSize { get => m_FontSize; set => m_FontSize = value; }
	}
}

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
