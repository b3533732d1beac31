/*
 * Connects the complexity panel to the game. ActivatePanelSignal positions, shows and animates the
 * panel, and a button click on the view becomes a ComplexitySelectedSignal carrying the slider
 * value. Slider movements are forwarded as ComplexitySliderValueSignal. Sprite paths from the
 * model are handed to the view once at registration, and a victory signal shows the victory
 * feedback.
 */
using G1.Hellink.model;
using G1.Hellink.signals.controller;
using G1.Hellink.signals.mediation;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace G1.Hellink.view
{
    public class ComplexityPanelMediator : Mediator
    {
        [Inject]
        public ActivatePanelSignal panelSignal { get; set; }

        [Inject]
        public ComplexitySelectedSignal complexitySignal { get; set; }

        [Inject]
        public ComplexityPanelView view { get; set; }

        [Inject]
        public ComplexitySliderValueSignal sliderValueSignal { get; set; }

        [Inject]
        public IHellinkModel model { get; set; }

        [Inject]
        public VictorySignal victorySignal { get; set; }

        public override void OnRegister()
        {
            panelSignal.AddListener(activatePanel);
            view.LowComplexitySprite = model.LowComplexitySprite;
            view.MidComplexitySprite = model.MidComplexitySprite;
            view.HighComplexitySprite = model.HighComplexitySprite;
            view.click.AddListener(OnButtonClick);
            view.sliderValue.AddListener(sliderValueChange);
            victorySignal.AddListener(LaunchFeedbackVictory);
        }

        public override void OnRemove()
        {
            panelSignal.RemoveListener(activatePanel);
            view.click.RemoveListener(OnButtonClick);
            view.sliderValue.RemoveListener(sliderValueChange);
            victorySignal.RemoveListener(LaunchFeedbackVictory);
        }

        private void activatePanel(Vector3 position, string anim)
        {
            // The animation is applied first for every name, so "WrongWord" still shows its
            // failure feedback even though the rest of this method is skipped for it.
            view.SetAnimatorTrigger(anim);
            if (anim != "WrongWord")
            {
                // A zero position keeps the panel where it already is.
                if (position != Vector3.zero)
                {
                    view.gameObject.transform.position = position;
                }
                view.gameObject.SetActive(value: true);
                if (anim == "Open")
                {
                    // Opening always starts at 0.5, the middle complexity band, and labels the
                    // panel with the keyword that the model currently holds as selected.
                    view.slider.value = 0.5f;
                    if (view.SelectedWord != null)
                    {
                        view.SelectedWord.text = model.CurrentSelectedKeyword.GetLinkText();
                    }
                }
                // Every shown state reports the slider value, so listeners get the starting value
                // without waiting for a drag.
                sliderValueSignal.Dispatch(view.slider.value);
            }
        }

        public void OnButtonClick(float sliderValue)
        {
            complexitySignal.Dispatch(sliderValue);
        }

        public void sliderValueChange(float sliderValue)
        {
            sliderValueSignal.Dispatch(sliderValue);
        }

        private void LaunchFeedbackVictory()
        {
            view.DisplayFeedbackVictory();
        }
    }
}
