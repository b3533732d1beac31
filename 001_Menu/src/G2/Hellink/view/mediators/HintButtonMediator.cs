/*
 * Turns a hint button click into a ViewClickSignal with id 0 and type Hint. The button's timer is
 * reset every time UpdateSourceSignal announces a new source.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using G2.Hellink.model;
using G2.Hellink.view.go;
using G2.Hellink.signals.controller;
using G2.Hellink.signals.mediation;
using G2.Hellink.constants;

namespace G2.Hellink.view.mediators
{
    public class HintButtonMediator : Mediator
    {
        [Inject]
        public HintButtonView view { get; set; }

        [Inject]
        public ViewClickSignal clickSignal { get; set; }

        [Inject]
        public UpdateSourceSignal updateSourceSignal { get; set; }

        public override void OnRegister()
        {
            view.Click.AddListener(viewClick);
            updateSourceSignal.AddListener(ResetTimer);
        }

        public override void OnRemove()
        {
            view.Click.RemoveListener(viewClick);
            updateSourceSignal.RemoveListener(ResetTimer);
        }

        public void viewClick()
        {
            // The hint has no id of its own, so 0 is sent and the Hint type alone identifies it.
            clickSignal.Dispatch(0, SelectableElementType.Hint);
        }

        /// <summary>
        /// The source argument is not used; only the arrival of the signal matters.
        /// </summary>
        public void ResetTimer(HellinkSource osef)
        {
            view.ResetTimer();
        }
    }
}
