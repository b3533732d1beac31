/*
 * Starts the G0 dialog chain by dispatching the model's sequence with Id 0; G0RunDialogCommand
 * then follows the rest in order.
 */
using Common.dialog.command;
using Common.dialog.model.xml;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.injector.impl;

namespace Common.dialog.command
{
    public class G0StartCommand : Command
    {
        [Inject] public Common.dialog.model.IG0Model model { get; set; }
        [Inject] public Common.dialog.signal.G0RunDialogSignal runDialogSignal { get; set; }

        public override void Execute()
        {
            Debug.Log("G0 Start Command");
            runDialogSignal.Dispatch(model.FirstSequence);
        }
    }
}
