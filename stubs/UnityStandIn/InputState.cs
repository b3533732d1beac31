// What the "player" does (host API of the engine stand-in, not Unity's own): presses and releases
// are applied at the start of the next frame, where Input.GetKeyDown/GetKeyUp see them for that
// frame and GetKey until released. The mouse position applies at once. Not a renderer.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandIn
{
	public static class InputState
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly List<(KeyCode key, bool press)> pending = new List<(KeyCode, bool)>();

		public static void PressKey(KeyCode key) => pending.Add((key, true));
		public static void ReleaseKey(KeyCode key) => pending.Add((key, false));
		public static void PressMouseButton(int button) => PressKey(KeyCode.Mouse0 + button);
		public static void ReleaseMouseButton(int button) => ReleaseKey(KeyCode.Mouse0 + button);
		public static Vector3 MousePosition { get; set; }

		internal static void Advance()
		{
			down.Clear(); up.Clear();
			foreach (var (key, press) in pending)
				if (press ? held.Add(key) : held.Remove(key)) (press ? down : up).Add(key);
			pending.Clear();
		}
		internal static void Clear()
		{
			held.Clear(); down.Clear(); up.Clear(); pending.Clear();
			MousePosition = Vector3.zero;
		}
	}
}
