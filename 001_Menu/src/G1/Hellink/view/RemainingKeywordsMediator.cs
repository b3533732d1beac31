/*
 * Displays the remaining-keyword count from UpdateKeywordsFoundSignal as plain decimal text, so 3
 * shows as "3". The listener exists only between OnRegister and OnRemove.
 */
using G1.Hellink.signals.mediation;
using strange.extensions.mediation.impl;

namespace G1.Hellink.view
{
    public class RemainingKeywordsMediator : Mediator
    {
        [Inject]
        public UpdateKeywordsFoundSignal foundSignal { get; set; }

        [Inject]
        public RemainingKeywordsView view { get; set; }

        public override void OnRegister()
        {
            foundSignal.AddListener(updateView);
        }

        public override void OnRemove()
        {
            foundSignal.RemoveListener(updateView);
        }

        public void updateView(uint remaining)
        {
            view.Text = remaining.ToString();
        }
    }
}
