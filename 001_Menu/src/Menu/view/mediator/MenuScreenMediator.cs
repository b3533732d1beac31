/*
 * Shows a MenuScreenView only for its own screen. On each ScreenSignal, a matching type sets
 * Active to isVisible, and any other type hides the view. For example, (PauseMenu, true) hides a
 * view whose Type is Tutorial.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Menu.constant;
using Menu.signals;
using Menu.view.go;

namespace Menu.view.mediator
{
    public class MenuScreenMediator : Mediator
    {
        [Inject]
        public ScreenSignal screenSignal { get; set; }
        [Inject]
        public MenuScreenView view { get; set; }

        public override void OnRegister()
        {
            screenSignal.AddListener(updateView);
        }

        public override void OnRemove()
        {
            screenSignal.RemoveListener(updateView);
        }

        public void updateView(ScreenType type, bool isVisible)
        {
            if (view.Type == type)
            {
                view.Active = isVisible;
            }
            else
            {
                view.Active = false;
            }
        }
    }
}
