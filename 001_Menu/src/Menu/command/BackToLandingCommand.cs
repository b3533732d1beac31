/*
 * One return to the landing screen takes two runs. The first, unconfirmed run only shows the
 * confirmation box and waits for the answer; a validated answer dispatches this command's own
 * signal with true, and that second run unloads the chapter and resets the menu state.
 */
using Menu.constant;
using Menu.model;
using Menu.signals;
using Menu.signals.control;
using Menu.signals.mediate;
using Menu.view.go;
using strange.extensions.command.impl;

namespace Menu.command
{
    /// <summary>
    /// Leaves the running chapter for the landing screen. Unconfirmed, it first asks through the
    /// ReturnToLanding box and goes on only if the player validates.
    /// </summary>
    public class BackToLandingCommand : Command
    {
        [Inject]
        public bool confirmed { get; set; }

        [Inject]
        public IMainModel model { get; set; }

        [Inject]
        public ScreenSignal screenSignal { get; set; }

        [Inject]
        public ShowValidBoxSignal showValidBoxSignal { get; set; }

        [Inject]
        public ValidDiscardSaveSignal validDiscardSaveSignal { get; set; }

        [Inject]
        public BackToLandingSignal backToLandingSignal { get; set; }

        public override void Execute()
        {
            if (!confirmed)
            {
                showValidBoxSignal.Dispatch(ValidBoxViewType.ReturnToLanding, true);
                // AddOnce removes the listener after the first answer, so later dispatches of that
                // signal don't call back into this instance.
                validDiscardSaveSignal.AddOnce(_answer);
                return;
            }
            // The scene id comes from the current chapter, so it must be read before
            // CurrentChapterId is reset below.
            PreloaderView.UnloadScene(model.GetSceneId(model.GetCurrentChapter().Type));
            model.CurrentChapterId = -1;
            model.TutoSceneId = -1;
            MenuScreenView.IsPauseMenuActive = false;
            HellinkCameras.State = MenuStateEnum.Menu;
            model.CurrentScreen = ScreenType.Null;
            screenSignal.Dispatch(ScreenType.Null, true);
            Singleton<MusicManager>.Instance.SetNormalMaxVolume();
        }

        private void _answer(bool cancelled)
        {
            // A cancelled box leaves the chapter running.
            if (!cancelled)
            {
                backToLandingSignal.Dispatch(true);
            }
        }
    }
}
