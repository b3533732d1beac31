/*
 * Handles a rejected keyword choice by telling apart a link that is no keyword at all from a real
 * keyword picked with the wrong complexity. It plays the matching failure sound and queues the
 * matching dialog. It then resets the slider color and breaks the combo.
 */
using Common;
using Common.dialog.model.xml;
using Common.dialog.signal;
using G1.Hellink.constants;
using G1.Hellink.model;
using G1.Hellink.signals.controller;
using G1.Hellink.signals.mediation;
using strange.extensions.command.impl;
using UnityEngine;

namespace G1.Hellink.command
{
    public class KeywordFailedCommand : Command
    {
        [Inject]
        public IHellinkModel model { get; set;}
        
        [Inject]
        public DisableKeywordSignal disableKeywordColorSignal { get; set; }
        
        [Inject]
        public DisplayDialogSignal displayDialogSignal { get; set; }
        
        [Inject]
        public ComplexitySliderValueSignal sliderValueSignal { get; set; }

        public override void Execute()
        {
            Debug.Log("Keyword FAiled : " + HellinkUtilities.GetLinkText(model.CurrentSelectedKeyword));
            
            DialogSequence dialog = null;
            
            
            Keyword keyword = model.GetKeyword(HellinkUtilities.GetLinkText(model.CurrentSelectedKeyword));

            // Only a non-keyword counts as a fault here and loses its link coloring; a known
            // keyword keeps its color.
            if (keyword == null)
            {
                //Not a keyword
                //SOUND : Mot non valide
                Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G1_Echec_MotNonValide);
                
                dialog = model.GetNotAKeywordDialog();
                disableKeywordColorSignal.Dispatch(model.CurrentSelectedKeyword);
                model.NbFaults += 1;
            }
            else
            {
                // No margin is applied here, unlike isComplexityOk, and anything not above
                // MaximumComplexity is reported as too low. Example: with maximum 0.6, a choice of
                // 0.8 gives the too-high dialog and 0.1 gives the too-low one.
                if (model.CurrentSelectedComplexity > keyword.MaximumComplexity)
                {
                    dialog = model.GetTooHighComplexityDialog();
                }
                else
                {
                        dialog = model.GetTooLowComplexityDialog();
                }
                
                //SOUND : Ce n'est pas la bonne précision
                Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G1_Echec_MauvaisePrecision);
            }
            
            // -1 makes ComplexitySliderValueCommand restore the default keyword color.
            sliderValueSignal.Dispatch(-1);
            displayDialogSignal.Dispatch(dialog);
            // Assigning 1 also plays the combo-break sound in the model's setter.
            model.ComboMultiplier = 1;

        }
       
    }
}
