/*
 * Turns the keyboard events of KeyboardEventView into game signals: Escape dispatches
 * HideGameSignal and Enter dispatches WinGameSignal. OnRegister adds both listeners and OnRemove
 * removes the same two, so after removal no key press reaches these signals.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Menu.view.go;
using Menu.constant;
using Menu.signals.control;
using Menu.signals.crosscontext;
using Common.message;

namespace Menu.view.mediator
{
    public class KeyboardEventMediator : Mediator
    {
        #region Inject

        [Inject]
        public KeyboardEventView view { get; set; }
        [Inject]
        public HideGameSignal hideGameSignal { get; set; }
        [Inject]
        public WinGameSignal winGameSignal { get; set; }

        #endregion

        #region implemented abstract members of Mediator

        public override void OnRemove()
        {
            view.EscapePressed.RemoveListener(escapePressed);
            view.EnterPressed.RemoveListener(enterPressed);
        }

        public override void OnRegister()
        {
            view.EscapePressed.AddListener(escapePressed);
            view.EnterPressed.AddListener(enterPressed);
        }

        #endregion

        private void escapePressed()
        {
            hideGameSignal.Dispatch();
        }

        private void enterPressed()
        {
            winGameSignal.Dispatch();
        }
    }
}
