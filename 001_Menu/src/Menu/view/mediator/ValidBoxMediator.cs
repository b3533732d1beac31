/*
 * Links a ValidBoxView to the show and answer signals. ShowValidBoxSignal sets the view's
 * visibility when the box type matches the view's Type. The view's Validate answer, including
 * whether it was cancelled, is passed on through ValidDiscardSaveSignal to listeners such as
 * QuitGameMediator.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Menu.view.go;
using Menu.constant;
using Menu.signals.control;
using Menu.signals.crosscontext;
using Common.message;
using Menu.signals.mediate;

namespace Menu.view.mediator
{
    public class ValidBoxMediator : Mediator
    {
        #region Inject

        [Inject]
        public ValidBoxView view { get; set; }
        [Inject]
        public ValidDiscardSaveSignal validDiscardSignal { get; set; }

        [Inject]
        public ShowValidBoxSignal showValidBoxSignal { get; set; }

        #endregion

        #region implemented abstract members of Mediator

        public override void OnRemove()
        {
            view.Validate.RemoveListener(_validate);
            showValidBoxSignal.RemoveListener(_showView);
        }

        public override void OnRegister()
        {
            view.Validate.AddListener(_validate);
            showValidBoxSignal.AddListener(_showView);
            
        }

        #endregion

        public void _showView(ValidBoxViewType type, bool isActive)
        {
            // Other box types are ignored, so each ValidBoxView reacts only to its own type.
            if (view.Type == type)
            {
                view.Active = isActive;
                if (!isActive)
                {
                    // Hiding the box drops every pending answer listener, so a later box doesn't
                    // call a handler that was waiting on this one.
                    validDiscardSignal.RemoveAllListeners();
                }
            }
        }

        public void _validate(bool cancelled)
        {
            validDiscardSignal.Dispatch(cancelled);
        }

        public void _showGame()
        {
            view.Active = false;
        }
    }
}
