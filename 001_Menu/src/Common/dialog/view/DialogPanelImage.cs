/*
 * Swaps an Image's sprite between IdleSprite and HoverSprite as the pointer enters and leaves, but
 * only while ReactToMouse is true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Common.dialog.view
{
	public class DialogPanelImage : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

	    public Sprite IdleSprite, HoverSprite;

	    private bool _reactToMouse;

	    private bool _isOn;

		public bool ReactToMouse
	    {
            get
            {
                return _reactToMouse;
            }
            // Turning reacting off forces the idle sprite. Turning it on while the pointer is
            // already over the panel shows the hover sprite at once.
            set
            {
                _reactToMouse = value;
                if(!value)
                {
                    GetComponent<Image>().sprite = IdleSprite;
                }
                if(value && _isOn)
                {
                    GetComponent<Image>().sprite = HoverSprite;
                }
            }

        }

	    public void OnPointerExit(PointerEventData eventData)
        {
            // Recorded before the early return so that the ReactToMouse setter always knows where
            // the pointer is.
            _isOn = false;
                
	        if (!_reactToMouse)
	        {
	            return;
	        }

	        

            GetComponent<Image>().sprite = IdleSprite;
	    
        }

	    public void OnPointerEnter(PointerEventData eventData)
	    {
	        _isOn = true;
	       
            if(!_reactToMouse)
            {
                return;
            }


	        GetComponent<Image>().sprite = HoverSprite;
	    }
	}
}
