/*
 * Parameterless signal; ControlDialogCommand listens once for it to resume the caller.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace Common.dialog.signal
{
    public class DialogEndedSignal : Signal
    {

    }
}
