/*
 * Runs one sequence of the G0 dialog chain and, when it ends, starts the next one. Execute passes
 * the sequence to ControlDialogSignal, with ResumeExecution as the resume delegate and this
 * command as the one to keep retained. ResumeExecution dispatches G0RunDialogSignal for the
 * following sequence, so each sequence runs in a fresh command. After the last sequence, EndG0
 * notifies the main model.
 */
using Common.dialog.command;
using Common.dialog.model.xml;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;

namespace Common.dialog.command
{
    public class G0RunDialogCommand : Command
    {
        [Inject] public DialogSequence sequence { get; set; }
        [Inject] public Common.dialog.signal.ControlDialogSignal controlDialogSignal { get; set; }
        [Inject] public Common.dialog.model.IG0Model model { get; set; }
        [Inject] public Common.dialog.signal.G0RunDialogSignal runDialogSignal { get; set; }
        
        public override void Execute()
        {
            controlDialogSignal.Dispatch(sequence, new ResumeExecutionAfterDialog(ResumeExecution), this);
        }

        public void ResumeExecution(bool hasDialog)
        {
            DialogSequence seq = model.HasNextSequence(sequence);
            if (seq != null)
            {
                runDialogSignal.Dispatch(seq);
            }
            else
            {
                EndG0();
            }
        }

        public void EndG0()
        {
            Release();
            Menu.model.IMainModel mainModel = null;
            try
            {
                // The main model is optional; when it cannot be resolved, the failure is logged
                // and EndG0Sequence is skipped.
                mainModel = injectionBinder.GetInstance<Menu.model.IMainModel>();
            }
            catch (InjectionException e)
            {
                Debug.Log("There's no main model in the context " + e.Message);
            }

            if (mainModel != null)
            {
                mainModel.EndG0Sequence();
            }
        }
    }
}
