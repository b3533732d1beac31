using Menu.constant;
using Menu.model;
using Menu.signals;
using Menu.view.go;
using strange.extensions.command.impl;

namespace Menu.command
{
    /// <summary>
    /// Closes the open screen by going back to the landing screen, or to the pause screen while
    /// a chapter is paused.
    /// </summary>
    public class HideCurrentScreenCommand : Command
    {
        [Inject]
        public IMainModel model { get; set; }

        [Inject]
        public ScreenSignal screenSignal { get; set; }

        public override void Execute()
        {
            ScreenType screen = MenuScreenView.IsPauseMenuActive ? ScreenType.PauseMenu : ScreenType.Null;
            model.CurrentScreen = screen;
            screenSignal.Dispatch(screen, true);
        }
    }
}
