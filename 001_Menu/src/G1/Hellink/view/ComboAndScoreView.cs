/*
 * Formats the score, the combo multiplier and the remaining-keyword count into TextMesh Pro
 * labels, and picks a combo animation on each combo change.
 */
using UnityEngine;
using TMPro;
using strange.extensions.mediation.impl;

namespace G1.Hellink.view
{
    public class ComboAndScoreView : View
    {
        public TextMeshProUGUI score;

        public TextMeshProUGUI combo;

        public TextMeshProUGUI remainingKeywords;

        /// <summary>
        /// True until the first Combo assignment, which Initialize makes, so that first value plays
        /// Combo_Up.
        /// </summary>
        private bool First = true;

        public uint Combo
        {
            set
            {
                combo.text = "x" + value.ToString();
                if (First)
                {
                    First = false;
                    base.gameObject.GetComponent<Animator>().enabled = true;
                    GetComponent<Animator>().Play("Combo_Up", -1, 0f);
                }
                else if (value == 1)
                {
                    // After the first assignment, a value of 1 plays Combo_Down. Any other value,
                    // for example 0 or 4, plays Combo_Up.
                    base.gameObject.GetComponent<Animator>().enabled = true;
                    GetComponent<Animator>().Play("Combo_Down", -1, 0f);
                }
                else
                {
                    base.gameObject.GetComponent<Animator>().enabled = true;
                    GetComponent<Animator>().Play("Combo_Up", -1, 0f);
                }
            }
        }

        public uint Score
        {
            set
            {
                // For example, 120 shows as "SCORE : 120".
                score.text = "SCORE : " + value;
            }
        }

        public int RemainingKeyword
        {
            set
            {
                // The label is optional; without one, updates are ignored.
                if (remainingKeywords != null)
                {
                    remainingKeywords.text = value.ToString();
                }
            }
        }

        [PostConstruct]
        private void Initialize()
        {
            Combo = 0u;
            Score = 0u;
        }
    }
}
