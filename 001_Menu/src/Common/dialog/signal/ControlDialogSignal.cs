/*
 * Carries the sequence, optional resume delegate and caller command that ControlDialogCommand
 * injects.
 */
using Common.dialog.command;
using Common.dialog.model.xml;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Common.dialog.signal
{
    public class ControlDialogSignal : Signal<DialogSequence, ResumeExecutionAfterDialog, strange.extensions.command.impl.Command>
    {

    }
}
