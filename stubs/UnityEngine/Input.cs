// Stands in for Unity's Input and KeyCode: reads what the host or a test set through
// UnityStandIn.InputState (keys and mouse buttons pressed or released, applied at the next frame).
// Not a renderer.
using UnityStandIn;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Return = 13, Escape = 27, Space = 32, O = 111, P = 112, RightShift = 303, LeftShift = 304,
		RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) => InputState.held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => InputState.down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => InputState.up.Contains(key);
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
		public static Vector3 mousePosition => InputState.MousePosition;
	}
}
