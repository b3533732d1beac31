/*
 * Carries the G0 sequence to run, from G0StartCommand or G0RunDialogCommand.
 */
using Common.dialog.model.xml;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Common.dialog.signal
{
    public class G0RunDialogSignal : Signal<DialogSequence>
    {

    }
}
