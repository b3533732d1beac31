/*
 * Requests display of one dialog sequence; ControlDialogCommand dispatches it.
 */
using Common.dialog.command;
using Common.dialog.model.xml;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Common.dialog.signal
{
    public class DisplayDialogSignal : Signal<DialogSequence>
    {

    }
}
