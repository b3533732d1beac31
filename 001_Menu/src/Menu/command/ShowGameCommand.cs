/*
 * The model is left with no current screen, only the pause menu is hidden, the cameras return to
 * the game and the music goes back to its normal maximum volume.
 */
using Menu.constant;
using Menu.model;
using Menu.signals;
using Menu.view.go;
using strange.extensions.command.impl;

namespace Menu.command
{
    /// <summary>
    /// Leaves the pause screen and goes back to the chapter.
    /// </summary>
    public class ShowGameCommand : Command
    {
        [Inject]
        public IMainModel model { get; set; }

        [Inject]
        public ScreenSignal screenSignal { get; set; }

        public override void Execute()
        {
            model.CurrentScreen = ScreenType.Null;
            screenSignal.Dispatch(ScreenType.PauseMenu, false);
            MenuScreenView.IsPauseMenuActive = false;
            HellinkCameras.State = MenuStateEnum.InGame;
            Singleton<MusicManager>.Instance.SetNormalMaxVolume();
        }
    }
}
