/*
 * Relays any pointer click on this UI object, from any mouse button, as a parameterless Click
 * signal.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using UnityEngine.EventSystems;

namespace Common.dialog.view
{
	public class DialogTextBehaviour : MonoBehaviour, IPointerClickHandler {

	    public Signal Click = new Signal();

	    public void OnPointerClick(PointerEventData eventData)
	    {
	        Click.Dispatch();
	    }
       
    }
}
