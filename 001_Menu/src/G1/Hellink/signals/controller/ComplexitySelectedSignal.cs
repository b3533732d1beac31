/*
 * A StrangeIoC signal that hands one float value to its listeners.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace G1.Hellink.signals.controller
{
    public class ComplexitySelectedSignal : Signal<float>
    {

    }
}
