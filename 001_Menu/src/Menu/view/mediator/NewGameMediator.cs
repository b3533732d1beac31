/*
 * Forwards each NewGameButton click as ContinueGameSignal(true). This is the same signal the
 * continue button sends with false.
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
    public class NewGameMediator : Mediator

    {
        #region Inject

        [Inject]
        public go.NewGameButton view { get; set; }

        [Inject]
        public ContinueGameSignal continueGameSignal { get; set; }

        #endregion

        public override void OnRegister()
        {
            view.Click.AddListener(onClick);
        }

        public override void OnRemove()
        {
            view.Click.RemoveListener(onClick);
        }

        public void onClick()
        {

            continueGameSignal.Dispatch(true);
        }
    }
}
