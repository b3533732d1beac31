// Stands in for Unity's Camera: Camera.main, the screen size in pixels and the orthographic
// screen-to-world mapping. Not a renderer.
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main =>
			Engine.AllObjects(typeof(Camera), false).Cast<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera"));

		/// <summary>Orthographic: the screen's height spans 2 * orthographicSize world units.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = 2 * orthographicSize / pixelHeight;
			var local = new Vector3((p.x - pixelWidth / 2f) * unit, (p.y - pixelHeight / 2f) * unit, p.z);
			return transform.position + transform.rotation * local;
		}
	}

	public enum CursorMode { Auto, ForceSoftware }
	public static class Cursor
	{
		public static Texture2D current { get; private set; }
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) => current = texture;
	}
}
