/*
 * A StrangeIoC signal that is dispatched without any payload.
 */
using strange.extensions.signal.impl;

namespace G1.Hellink.signals.mediation
{
    public class WinCanvasSignal : Signal
    {
    }
}
