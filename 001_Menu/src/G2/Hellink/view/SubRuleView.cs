/*
 * Forwards a pointer click as an argument-free Click signal and lets a mediator set the shown
 * text. The click carries no Id, so a listener must already know which sub-rule it is bound to.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

namespace G2.Hellink.view
{
    public class SubRuleView : View, IPointerClickHandler
    {
        public Signal Click = new Signal();
        public uint Id;
        public TextMeshProUGUI text;

        public string Text
        {
            set
            {
                text.text = value;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            Click.Dispatch();
        }
    }
}
