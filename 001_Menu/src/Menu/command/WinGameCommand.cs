using Common.analytics;
using Menu.constant;
using Menu.model;
using Menu.model.xml;
using Menu.signals;
using Menu.signals.control;
using strange.extensions.command.impl;

namespace Menu.command
{
    /// <summary>
    /// Ends the running chapter: its scene is unloaded, then the story goes on with the next
    /// chapter (saved when it is a save point), or the menu comes back after the last chapter or a
    /// chapter played from the list.
    /// </summary>
    public class WinGameCommand : Command
    {
        [Inject]
        public IMainModel model { get; set; }

        [Inject]
        public RunChapterSignal runChapterSignal { get; set; }

        [Inject]
        public ScreenSignal screenSignal { get; set; }

        public override void Execute()
        {
            HellinkChapter current = model.GetCurrentChapter();
            PreloaderView.UnloadScene(model.GetSceneId(current.Type));

            HellinkChapter next = model.ForceNextChapter;
            model.ForceNextChapter = null;
            if (next == null && !current.IsLastChapter)
            {
                next = model.GetChapter(model.CurrentChapterId + 1);
            }

            if (next == null || model.FlowType == GameFlowType.Chapter)
            {
                model.CurrentChapterId = -1;
                model.TutoSceneId = -1;
                HellinkCameras.State = MenuStateEnum.Menu;
                model.CurrentScreen = ScreenType.Null;
                screenSignal.Dispatch(ScreenType.Null, true);
                return;
            }

            if (next.IsSavePoint)
            {
                model.SaveChapterId = (int)next.Id;
            }
            HA.I.HellinkNextChapter(current.ToString(), next.ToString());
            runChapterSignal.Dispatch(next.Id, false);
        }
    }
}
