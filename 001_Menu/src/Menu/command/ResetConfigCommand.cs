/*
 * Hands the configuration reset to the main model whenever ResetConfigSignal fires.
 */
using Menu.model;
using strange.extensions.command.impl;

namespace Menu.command
{
    public class ResetConfigCommand : Command
    {
        [Inject]
        public IMainModel model { get; set; }

        public override void Execute()
        {
            model.ResetConfig();
        }
    }
}
