/*
 * Turns a pointer click into a Click signal that carries ShowWarningPopup. When that flag is true,
 * QuitGameMediator asks for confirmation before quitting.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Menu.view
{
    public class QuitGameButton : View, IPointerClickHandler
    {
        public bool ShowWarningPopup = true;
        public Signal<bool> Click = new Signal<bool>();

        public void OnPointerClick(PointerEventData eventData)
        {
            Click.Dispatch(ShowWarningPopup);
        }
    }
}
