/*
 * Writes the remaining minor and major inconsistency counts as French labels. The minor count goes
 * into TotalRemainingText and the major count into CurrentSourceRemainingText.
 */
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using UnityEngine;

namespace G2.Hellink.view.go 
{
    public class RemainingBinderView : View   
    {
        /// <summary>
        /// Only the first two text fields are written in this class.
        /// </summary>
        public Text TotalRemainingText;
        public Text CurrentSourceRemainingText;
        public Text TimeSinceLaunchText;
        public Text MinorInconsistenciesText;
        public Text MajorInconsistenciesText;
        public Text NbFaultsText;
        public GameObject IconFault;

        const string minor_singular = " incohérence mineure restante";
        const string minor_plural = " incohérences mineures restantes";
        const string major_singular = " incohérence majeure restante";
        const string major_plural = " incohérences majeures restantes";


        public uint CurrentSourceMinorRemaining
        {
            set
            {
                // Only values above 1 take the plural form, so 0 shows "0 incohérence mineure
                // restante" and 2 shows the plural.
                TotalRemainingText.text = value + ( value > 1 ? minor_plural : minor_singular );



            }
        }

        public uint CurrentSourceMajorRemaining
        {
            set
            {
                CurrentSourceRemainingText.text = value + ( value > 1 ? major_plural : major_singular );


            }
        }   
        
    }
}
