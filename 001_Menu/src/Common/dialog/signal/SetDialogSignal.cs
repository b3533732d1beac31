/*
 * Signal carrying one dialog sequence to its listeners.
 */
using Common.dialog.model.xml;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Common.dialog.signal
{
    public class SetDialogSignal : Signal<DialogSequence>
    {

    }
}
