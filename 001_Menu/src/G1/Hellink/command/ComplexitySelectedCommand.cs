/*
 * Records the slider value as the chosen complexity and flags that a complexity was picked. It
 * then runs the model's KeywordCheck, which judges the selected word at that complexity and
 * signals success or failure.
 */
using G1.Hellink.model;
using strange.extensions.command.impl;
using UnityEngine;

namespace G1.Hellink.command
{
    public class ComplexitySelectedCommand : Command
    {
        [Inject]
        public IHellinkModel model { set; get;}

        [Inject]
        public float sliderValue { get; set; }

        public override void Execute()
        {
            Debug.Log("Word Selected = " + model.CurrentSelectedKeyword + " sliderValue: " + sliderValue);

            model.ComplexitySelected = true;
            model.CurrentSelectedComplexity = sliderValue;
            model.KeywordCheck();
        }
    }
}
