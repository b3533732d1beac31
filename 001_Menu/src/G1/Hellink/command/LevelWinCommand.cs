using G1.Hellink.signals.mediation;
using strange.extensions.command.impl;

namespace G1.Hellink.command
{
    /// <summary>
    /// After the final dialog, opens the win canvas with the level's results.
    /// </summary>
    public class LevelWinCommand : Command
    {
        [Inject]
        public WinCanvasSignal winCanvasSignal { get; set; }

        public override void Execute()
        {
            winCanvasSignal.Dispatch();
        }
    }
}
