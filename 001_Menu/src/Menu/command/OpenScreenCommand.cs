/*
 * Opens a menu screen: the model records it as current, then ScreenSignal with true tells the
 * screen views to show it.
 */
using Menu.constant;
using Menu.model;
using Menu.signals;
using strange.extensions.command.impl;

namespace Menu.command
{
    public class OpenScreenCommand : Command
    {
        [Inject]
        public ScreenType type { get; set; }

        [Inject]
        public IMainModel model { get; set; }

        [Inject]
        public ScreenSignal screenSignal { get; set; }

        public override void Execute()
        {
            model.CurrentScreen = type;
            screenSignal.Dispatch(type, true);
        }
    }
}
