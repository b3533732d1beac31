/*
 * Shows the search query of the selected binder. When a binder is selected, any open sub-rule
 * panels are hidden and the title and text are filled in. After a 0.6 second wait the view opens
 * and sub-rules are hidden again. A HideElementSignal of type Query or All closes the view.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using G2.Hellink.signals.controller;
using G2.Hellink.constants;
using G2.Hellink.model;
using G2.Hellink.view.go;
using G2.Hellink.signals.mediation;
using Common.dialog.command;

namespace G2.Hellink.view.mediators
{
    public class QueryMediator : Mediator
    {
        [Inject]
        public QueryView view { get; set; }

        [Inject]
        public ViewClickSignal clickedSignal { get; set; }

        [Inject]
        public HideElementSignal hideElementSignal { get; set; }

        [Inject]
        public SelectedBinderSignal selectedBinderSignal { get; set; }

        public override void OnRegister()
        {
            Debug.Log("QueryMediator::OnRegister");
            view.Click.AddListener(dispatchClick);
            hideElementSignal.AddListener(hideElement);
            selectedBinderSignal.AddListener(updateTitle);
        }

        public override void OnRemove()
        {
            view.Click.RemoveListener(dispatchClick);
            hideElementSignal.RemoveListener(hideElement);
            selectedBinderSignal.RemoveListener(updateTitle);
        }

        public void updateTitle(HellinkBinder binder)
        {
            // This dispatch also reaches hideElement here, but the SubRule type does not match its
            // test, so only sub-rule listeners react.
            hideElementSignal.Dispatch(SelectableElementType.SubRule);
            view.Title = "Recherche : " + binder.ShortDescription;
            view.Text = binder.QueryContent;
            DelayAnimation.Instance.Wait(new ResumeAfterWaiting(_openView), 0.6F);
        }

        public void dispatchClick()
        {
        }

        public void hideElement(SelectableElementType type)
        {
            if (view.Active && (type == SelectableElementType.Query || type == SelectableElementType.All))
            {
                view.Active = false;
            }
        }

        /// <summary>
        /// This runs after the delay. Hiding sub-rules again closes any panel that was opened
        /// during the 0.6 second wait.
        /// </summary>
        private void _openView()
        {
            view.Active = true;
            hideElementSignal.Dispatch(SelectableElementType.SubRule);
        }
    }
}
