using Menu.constant;
using Menu.model;
using Menu.signals;
using strange.extensions.command.impl;

namespace Menu.command
{
    /// <summary>
    /// Closes the open screen by going back to the landing screen.
    /// </summary>
    public class HideCurrentScreenCommand : Command
    {
        [Inject]
        public IMainModel model { get; set; }

        [Inject]
        public ScreenSignal screenSignal { get; set; }

        public override void Execute()
        {
            model.CurrentScreen = ScreenType.Null;
            screenSignal.Dispatch(ScreenType.Null, true);
        }
    }
}
