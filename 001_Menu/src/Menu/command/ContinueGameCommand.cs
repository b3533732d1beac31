using Menu.constant;
using Menu.model;
using Menu.signals.control;
using strange.extensions.command.impl;

namespace Menu.command
{
    /// <summary>
    /// Starts the story at its first chapter for a new game, else at the saved chapter.
    /// </summary>
    public class ContinueGameCommand : Command
    {
        [Inject]
        public bool isNewGame { get; set; }

        [Inject]
        public IMainModel model { get; set; }

        [Inject]
        public RunChapterSignal runChapterSignal { get; set; }

        public override void Execute()
        {
            model.FlowType = GameFlowType.Story;
            runChapterSignal.Dispatch(isNewGame ? model.Config.Chapters[0].Id : (uint)model.SaveChapterId, true);
        }
    }
}
