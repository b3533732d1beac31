/*
 * Turns a click on the victory feedback into the final win dialog. The model's FinalWinDialog is
 * sent through ControlDialogSignal along with a callback; when that callback runs after the
 * dialog, it dispatches LevelWinSignal.
 */
using Common.dialog.command;
using Common.dialog.signal;
using G1.Hellink.model;
using G1.Hellink.signals.controller;
using strange.extensions.command.impl;
using strange.extensions.mediation.impl;

namespace G1.Hellink.view
{
    public class FeedbackVictoryMediator : Mediator
    {
        [Inject]
        public FeedbackVictoryView view { get; set; }

        [Inject]
        public IHellinkModel model { get; set; }

        [Inject]
        public LevelWinSignal levelWinSignal { get; set; }

        [Inject]
        public ControlDialogSignal controlDialogSignal { get; set; }

        public override void OnRegister()
        {
            view.click.AddListener(OnButtonClick);
        }

        public override void OnRemove()
        {
            view.click.RemoveListener(OnButtonClick);
        }

        public void OnButtonClick()
        {
            controlDialogSignal.Dispatch(model.FinalWinDialog, new ResumeExecutionAfterDialog(launchWinAnimation), new Command());
        }

        /// <summary>
        /// The hasDialog flag is ignored, and the level-win signal is dispatched whenever this
        /// callback runs.
        /// </summary>
        private void launchWinAnimation(bool hasDialog)
        {
            UnityEngine.Debug.Log("Clicked on FeedbackVictory");
            levelWinSignal.Dispatch();
        }
    }
}
