/*
 * Shows each adversary line dispatched through UpdateAdversarySignal by copying its Line text into
 * the view. Only the text is used, whereas AssertionLineMediator also loads a sprite for its line.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using G2.Hellink.constants;
using G2.Hellink.model;
using G2.Hellink.view.go;
using G2.Hellink.signals.mediation;

namespace G2.Hellink.view.mediators
{
    public class AdversaryMediator : Mediator
    {
        [Inject]
        public AdversaryView view { get; set; }

        [Inject]
        public UpdateAdversarySignal adversarySignal { get; set; }

        public override void OnRegister()
        {
            Debug.Log("AdversaryMediator::OnRegister");
            adversarySignal.AddListener(updateView);
        }

        public override void OnRemove()
        {
            adversarySignal.RemoveListener(updateView);
        }

        public void updateView(AdversaryLine line)
        {
            view.Text = line.Line;
        }
    }
}
