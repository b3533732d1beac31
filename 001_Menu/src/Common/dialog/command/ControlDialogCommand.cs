/*
 * Shows a dialog sequence and, when a resume delegate is given, resumes the calling command after
 * the dialog ends. With HellinkCameras.IgnoreDialog set, the dialog is skipped: the sequence's
 * special action still dispatches, and execution finalizes at once. A null sequence finalizes with
 * hasDialog false. Otherwise DisplayDialogSignal is dispatched. If there is a delegate, both this
 * command and the caller are retained until DialogEndedSignal fires once.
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
    public class ControlDialogCommand : Command
    {
        [Inject] public DialogSequence sequence { get; set; }
        [Inject] public ResumeExecutionAfterDialog resumeExecutionDelegate { get; set; }
        [Inject] public Command command { get; set; }
        [Inject] public Common.dialog.signal.DisplayDialogSignal displayDialogSignal { get; set; }
        [Inject] public Common.dialog.signal.DialogEndedSignal dialogEndedSignal { get; set; }
        
        public override void Execute()
        {
            Debug.Log("Displaying dialog for Sequence : " + (sequence != null ? sequence.Id.ToString() : "null"));

            if (Menu.model.HellinkCameras.IgnoreDialog)
            {
                // Listeners of the special action still run when dialogs are skipped, so game
                // logic tied to it continues.
                if (sequence != null && sequence.HasSpecialActionDispatch)
                {
                    sequence.SpecialActionDispatch.Dispatch();
                }

                finalizeExecution();
            }
            else
            {
                if (sequence != null)
                {
                    if (resumeExecutionDelegate == null)
                    {
                        displayDialogSignal.Dispatch(sequence);
                    }
                    else
                    {
                        // Retaining keeps the command framework from releasing either command
                        // while the dialog is on screen; finalizeExecution releases both.
                        command.Retain();
                        Retain();
                        // The listener is registered before dispatching, so a dialog that ends
                        // during the dispatch itself is still heard.
                        dialogEndedSignal.AddOnce(onDialogEnded);
                        displayDialogSignal.Dispatch(sequence);
                    }
                }
                else
                {
                    // The caller is told no dialog was shown.
                    finalizeExecution(false);
                }
            }
        }

        /// <summary>
        /// Each call resumes the caller, if one was given, and releases both commands, so it runs
        /// once per dialog.
        /// </summary>
        public void finalizeExecution(bool hasDialog = true)
        {
            // Removes the listener when finalizing did not come from the end signal, so it cannot
            // fire later for another dialog.
            dialogEndedSignal.RemoveListener(onDialogEnded);
            resumeExecutionDelegate?.Invoke(hasDialog);
            command.Release();
            Release();
        }

        private void onDialogEnded()
        {
            finalizeExecution();
        }
    }
}
