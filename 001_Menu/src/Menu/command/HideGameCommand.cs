using Menu.constant;
using Menu.model;
using Menu.signals;
using Menu.view.go;
using strange.extensions.command.impl;

namespace Menu.command
{
    /// <summary>
    /// Pauses a running chapter: the menu comes back with its pause screen and the music goes
    /// down. Outside a chapter it does nothing.
    /// </summary>
    public class HideGameCommand : Command
    {
        [Inject]
        public IMainModel model { get; set; }

        [Inject]
        public ScreenSignal screenSignal { get; set; }

        public override void Execute()
        {
            if (HellinkCameras.State != MenuStateEnum.InGame)
            {
                return;
            }
            HellinkCameras.State = MenuStateEnum.InPause;
            MenuScreenView.IsPauseMenuActive = true;
            model.CurrentScreen = ScreenType.PauseMenu;
            screenSignal.Dispatch(ScreenType.PauseMenu, true);
            Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G0_MenuPauseOuverture);
            Singleton<MusicManager>.Instance.SetPauseMaxVolume();
        }
    }
}
