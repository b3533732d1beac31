/*
 * Connects the selected-element view to the game's signals. Selecting a binder shows it as a
 * Keyword element, and clicking the view closes it and passes its id and type on through
 * SelectableElementClickSignal. A HideElementSignal of SelectedElement or All closes the view. The
 * failure, success, source-defeated and explosion signals each start the matching feedback on the
 * view.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using G2.Hellink.constants;
using G2.Hellink.model;
using G2.Hellink.view.go;
using G2.Hellink.signals.mediation;
using G2.Hellink.signals.controller;

namespace G2.Hellink.view.mediators
{
    public class SelectedElementMediator : Mediator
    {
        [Inject]
        public SelectedElementView view { get; set; }

        [Inject]
        public SelectedBinderSignal selectedBinderSignal { get; set; }

        [Inject]
        public SelectableElementClickSignal elementClickSignal { get; set; }

        [Inject]
        public HideElementSignal hideElementSignal { get; set; }

        [Inject]
        public FailureRulesSignal failureRulesSignal { get; set; }

        [Inject]
        public InconsistencyFoundSignal inconsistencyFoundSignal { get; set; }

        [Inject]
        public InconsistencyFoundSignalMinor inconsistencyFoundSignalMinor { get; set; }

        [Inject]
        public SourceDefeatedSignal sourceDefeatedSignal { get; set; }

        [Inject]
        public ExplosionG2Signal explosionG2Signal { get; set; }

        public override void OnRegister()
        {
            Debug.Log("SelectedElementMediator::OnRegister");
            view.Click.AddListener(viewClick);
            selectedBinderSignal.AddListener(binderSelected);
            hideElementSignal.AddListener(hideElements);
            failureRulesSignal.AddListener(showFailureRulesFeedback);
            inconsistencyFoundSignal.AddListener(showSuccessFeedback);
            inconsistencyFoundSignalMinor.AddListener(showSuccessFeedbackMinor);
            sourceDefeatedSignal.AddListener(showSourceDefeated);
            explosionG2Signal.AddListener(explosion);
        }

        public override void OnRemove()
        {
            view.Click.RemoveListener(viewClick);
            selectedBinderSignal.RemoveListener(binderSelected);
            hideElementSignal.RemoveListener(hideElements);
            failureRulesSignal.RemoveListener(showFailureRulesFeedback);
            inconsistencyFoundSignal.RemoveListener(showSuccessFeedback);
            inconsistencyFoundSignalMinor.RemoveListener(showSuccessFeedbackMinor);
            sourceDefeatedSignal.RemoveListener(showSourceDefeated);
            explosionG2Signal.RemoveListener(explosion);
        }

        public void viewClick(uint id, SelectableElementType type)
        {
            elementClickSignal.Dispatch(id, type);
        }

        public void binderSelected(HellinkBinder binder)
        {
            // The short description is shown when present, and the keyword otherwise. Either way
            // the element is typed Keyword and carries the binder's Id.
            if(binder.ShortDescription != null)
                view.Show(binder.ShortDescription, binder.Id, SelectableElementType.Keyword);
            else
                view.Show(binder.Keyword, binder.Id, SelectableElementType.Keyword);
        }

        public void hideElements(SelectableElementType type)
        {
            if (type == SelectableElementType.All || type == SelectableElementType.SelectedElement)
            {
                view.Active = false;
            }
        }

        public void explosion(bool isMajor)
        {
            // majorExplosion is stored on the view before the trigger is set. ParticlesExplosion
            // reads it to choose between 500 and 300 particles.
            view.majorExplosion = isMajor;
            view.GetComponent<Animator>().SetTrigger("Explosion");
        }

        public void showFailureRulesFeedback()
        {
            // The coroutine is started on this mediator, so it stops if the mediator's GameObject
            // is disabled or destroyed before the 0.2 second wait ends.
            StartCoroutine(view.FailureRulesFeedback());
        }

        public void showSuccessFeedback()
        {
            view.DisplaySuccessFeedback();
            // Moving the character's parent to sibling index 5 changes its draw order in the UI,
            // where later siblings are drawn over earlier ones.
            view.CharacterOne.transform.parent.SetSiblingIndex(5);
        }

        public void showSuccessFeedbackMinor()
        {
            view.DisplaySuccessFeedbackMinor();
        }

        public void showSourceDefeated()
        {
            view.DisplaySourceDefeated();
        }
    }
}
