/*
 * A StrangeIoC signal that is dispatched with no payload at all.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace G1.Hellink.signals.controller
{
    public class KeywordFailedSignal : Signal
    {

    }
}
