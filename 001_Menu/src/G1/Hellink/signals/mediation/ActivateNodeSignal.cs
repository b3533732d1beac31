/*
 * A StrangeIoC signal that passes one int to its listeners.
 */
using strange.extensions.signal.impl;


namespace G1.Hellink.signals.mediation
{
    public class ActivateNodeSignal : Signal<int>
    {

    }
}
