/*
 * A StrangeIoC signal type whose dispatches carry a single float.
 */
using strange.extensions.signal.impl;

namespace G1.Hellink.signals.controller
{
    public class ComplexitySliderValueSignal : Signal<float>
    {

    }
}
