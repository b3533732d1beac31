/*
 * A StrangeIoC signal carrying one unsigned integer value.
 */
using strange.extensions.signal.impl;

namespace G1.Hellink.signals.mediation
{
    public class ComboSignal : Signal<uint>
    {

    }
}
