/*
 * Recolors the currently selected keyword link while the complexity slider moves. It sends either
 * the level color for the slider value or the level's default color through
 * UpdateKeywordColorFromPanelSignal.
 */
using G1.Hellink.model;
using G1.Hellink.signals.mediation;
using strange.extensions.command.impl;
using UnityEngine;

namespace G1.Hellink.command
{
    public class ComplexitySliderValueCommand : Command
    {
        [Inject]
        public float sliderValue { get; set; }

        [Inject]
        public IHellinkModel model { get; set; }
        
        [Inject]
        public UpdateKeywordColorFromPanelSignal colorSignal { get; set; }

        public override void Execute()
        {
            // -1 marks a reset, as sent by KeywordFailedCommand after a miss, and restores the
            // default color instead of a lerped one.
            if (sliderValue == -1f) {
                colorSignal.Dispatch(model.LevelColors.Default, model.CurrentSelectedKeyword);
            }
            else
                colorSignal.Dispatch(model.LevelColors.GetLerped(sliderValue), model.CurrentSelectedKeyword);
        }
    }
}
