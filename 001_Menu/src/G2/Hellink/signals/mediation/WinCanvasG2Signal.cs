using strange.extensions.signal.impl;

namespace G2.Hellink.signals.mediation
{
    /// <summary>
    /// Dispatched without arguments; opens the win canvas.
    /// </summary>
    public class WinCanvasG2Signal : Signal
    {
    }
}
