/*
 * A StrangeIoC signal whose single argument is a bool.
 */
using strange.extensions.signal.impl;

namespace G1.Hellink.signals.mediation
{
    public class PauseComboBarSignal : Signal<bool>
    {

    }
}
