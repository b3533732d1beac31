/*
 * A StrangeIoC signal carrying one unsigned integer.
 */
using strange.extensions.signal.impl;

namespace G1.Hellink.signals.mediation
{
    public class ScoreSignal : Signal<uint>
    {
    }
}
