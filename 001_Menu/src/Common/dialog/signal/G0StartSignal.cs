/*
 * Parameterless signal; carries no data beyond the fact it fired.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace Common.dialog.signal
{
    public class G0StartSignal : Signal
    {

    }
}
