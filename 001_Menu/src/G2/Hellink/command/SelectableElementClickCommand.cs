using G2.Hellink.constants;
using G2.Hellink.model;
using G2.Hellink.signals.mediation;
using strange.extensions.command.impl;

namespace G2.Hellink.command
{
    /// <summary>
    /// A click on the selected element cancels the selection: the binder is let go and the query,
    /// sub-rules and rules close.
    /// </summary>
    public class SelectableElementClickCommand : Command
    {
        [Inject]
        public IG2Model model { get; set; }

        [Inject]
        public HideElementSignal hideElementSignal { get; set; }

        [Inject]
        public ShowRulesSignal showRulesSignal { get; set; }

        public override void Execute()
        {
            Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G2_FenetreFermer);
            model.ResetHolders();
            hideElementSignal.Dispatch(SelectableElementType.All);
            showRulesSignal.Dispatch(false);
        }
    }
}
