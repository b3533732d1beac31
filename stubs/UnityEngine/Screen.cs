// Stands in for Unity's Screen and Resolution. The monitor is 1920x1080; the window
// starts full screen at that size. SetResolution and fullScreen take effect at the next frame,
// as in Unity. The safe area is the whole screen unless the host sets one (Engine.SetSafeArea).
// Not a renderer.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public override string ToString() => $"{width} x {height}";
	}

	public static class Screen
	{
		const int MonitorWidth = 1920, MonitorHeight = 1080;
		static int w, h, pendingW, pendingH;
		static bool full, pendingFull;
		internal static Rect? safe;

		public static int width => w;
		public static int height => h;
		public static bool fullScreen { get => full; set => pendingFull = value; }
		/// <summary>Full screen: the screen's mode (the size set); windowed: the monitor's.</summary>
		public static Resolution currentResolution => full
			? new Resolution { width = w, height = h }
			: new Resolution { width = MonitorWidth, height = MonitorHeight };
		public static Rect safeArea => safe ?? new Rect(0, 0, w, h);
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			pendingW = width; pendingH = height; pendingFull = fullscreen;
		}

		internal static void ResetToDefaults()
		{
			w = pendingW = MonitorWidth; h = pendingH = MonitorHeight;
			full = pendingFull = true;
			safe = null;
		}
		/// <summary>Applies what was asked during the last frame; true when the size changed.</summary>
		internal static bool ApplyPending()
		{
			bool changed = w != pendingW || h != pendingH;
			w = pendingW; h = pendingH; full = pendingFull;
			return changed;
		}
	}
}
