/*
 * Binds the combo bar view to the model and to PauseComboBarSignal. The pause listener is added in
 * OnRegister and removed in OnRemove, so it does not outlive the mediator.
 */
using G1.Hellink.model;
using G1.Hellink.signals.mediation;
using strange.extensions.mediation.impl;

namespace G1.Hellink.view
{
    public class ComboBarMediator : Mediator
    {
        private uint _maxComboTime;

        [Inject]
        public ComboBarView view { get; set; }

        [Inject]
        public IHellinkModel model { get; set; }

        [Inject]
        public PauseComboBarSignal pauseComboBarSignal { get; set; }

        public override void OnRegister()
        {
            pauseComboBarSignal.AddListener(pauseComboBar);
        }

        public override void OnRemove()
        {
            pauseComboBarSignal.RemoveListener(pauseComboBar);
        }

        private void pauseComboBar(bool pause)
        {
        }
    }
}
