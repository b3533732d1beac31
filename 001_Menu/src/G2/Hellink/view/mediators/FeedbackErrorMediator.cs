/*
 * Plays the error feedback each time SubruleClickedErrorSignal fires, by calling the view's
 * activateFeedback. The signal carries no data, and the listener is removed when the mediator is
 * removed.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using G2.Hellink.constants;
using G2.Hellink.view.go;
using G2.Hellink.signals.mediation;
using G2.Hellink.signals.controller;

namespace G2.Hellink.view.mediators
{
    public class FeedbackErrorMediator : Mediator
    {
        [Inject]
        public FeedbackErrorView view { get; set; }

        [Inject]
        public SubruleClickedErrorSignal subruleClickedErrorSignal { get; set; }

        public override void OnRegister()
        {
            subruleClickedErrorSignal.AddListener(activateFeedback);
        }

        public override void OnRemove()
        {
            subruleClickedErrorSignal.RemoveListener(activateFeedback);
        }

        private void activateFeedback()
        {
            view.activateFeedback();
        }
    }
}
