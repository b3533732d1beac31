/*
 * Forwards each ResetConfigButton click as ResetConfigSignal. The listener is added on register
 * and removed on remove.
 */
using Menu.constant;
using Menu.view.go;
using Menu.model;
using Menu.signals.control;
using Menu.signals.mediate;
using Menu.model.xml;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Menu.view.mediator
{
    public class ResetConfigMediator : Mediator
    {
        [Inject]
        public ResetConfigSignal ResetConfig { get; set; }

        [Inject]
        public ResetConfigButton View { get; set; }

        #region implemented abstract members of Mediator
        public override void OnRegister()
        {
            View.Click.AddListener(_resetConfig);
        }

        public override void OnRemove()
        {
            View.Click.RemoveListener(_resetConfig);
        }
        #endregion

        private void _resetConfig()
        {
            ResetConfig.Dispatch();
        }
    }
}
