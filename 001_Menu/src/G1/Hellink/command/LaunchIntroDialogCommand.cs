using Common.dialog.command;
using Common.dialog.signal;
using G1.Hellink.model;
using G1.Hellink.signals.controller;
using strange.extensions.command.impl;

namespace G1.Hellink.command
{
    /// <summary>
    /// At the end of the intro animation, plays the start dialog, then opens the first article.
    /// </summary>
    public class LaunchIntroDialogCommand : Command
    {
        [Inject]
        public IHellinkModel model { get; set; }

        [Inject]
        public ControlDialogSignal controlDialogSignal { get; set; }

        [Inject]
        public DisplayArticleSignal displayArticleSignal { get; set; }

        public override void Execute()
        {
            controlDialogSignal.Dispatch(model.GetStartDialog(), new ResumeExecutionAfterDialog(displayFirstArticle), this);
        }

        private void displayFirstArticle(bool hasDialog)
        {
            displayArticleSignal.Dispatch(-1, false);
        }
    }
}
