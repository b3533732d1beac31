/*
 * Connects BackToLandingButton to BackToLandingSignal. The listener is added in OnRegister and
 * removed in OnRemove, and each click dispatches the signal with false.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Common.analytics;
using Menu.signals.control;
using Menu.constant;
using Menu.signals;
using Menu.model.xml;
using Menu.model;
using Common.dialog;
using Newtonsoft.Json;


namespace Menu.view.mediator
{
    /// <summary>
    /// Has no state of its own: it only forwards each click from the injected view to the injected
    /// signal.
    /// </summary>
    public class BackToLandingMediator : Mediator

    {
        #region Inject

        [Inject]
        public Menu.view.go.BackToLandingButton view { get; set; }
        [Inject]
        public BackToLandingSignal signal { get; set; }
        #endregion

        public override void OnRegister()
        {
            view.Click.AddListener(_click);
        }

        public override void OnRemove()
        {
            view.Click.RemoveListener(_click);
        }

        public void _click()
        {
            signal.Dispatch(false);
        }
    }
}
