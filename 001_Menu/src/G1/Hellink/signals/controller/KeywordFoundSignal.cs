/*
 * A StrangeIoC signal whose single payload is an int.
 */
using strange.extensions.signal.impl;

namespace G1.Hellink.signals.controller
{
    public class KeywordFoundSignal : Signal<int>
    {
    }
}
