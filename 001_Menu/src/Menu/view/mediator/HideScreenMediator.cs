/*
 * Forwards each HideScreenButton click as HideCurrentScreenSignal. The listener is added on
 * register and removed on remove.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Menu.signals;
using Menu.constant;
using Menu.signals.control;
using Menu.view.go;

namespace Menu.view.mediator
{
    public class HideScreenMediator : Mediator
    {
        [Inject]
        public HideScreenButton view { get; set; }
        [Inject]
        public HideCurrentScreenSignal hideCurrentScreenSignal { get; set; }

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
            hideCurrentScreenSignal.Dispatch();
        }
    }
}
