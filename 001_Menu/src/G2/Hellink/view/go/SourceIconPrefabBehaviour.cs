/*
 * Gives a source icon its sprite states and click signal, with the sprite following IsSelected and
 * hover swapping in HoverSprite. A click on an unselected icon shows the selected sprite and
 * dispatches Click with Id.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace G2.Hellink.view.go
{

    public class SourceIconPrefabBehaviour : MonoBehaviour
        , IPointerEnterHandler
        , IPointerExitHandler
        , IPointerClickHandler
    {
        public Signal<int> Click = new Signal<int>();
        public int Id = -1;
        
        public Sprite SelectedSprite;
        public Sprite HoverSprite;
        public Sprite UnselectedSprite;
        

        Image image;

        bool _isSelected;


        void Awake()
        {
            image = GetComponent<Image>();
            // Needs an Image on the same object, and Id stays -1 until the owner assigns it.
            image.sprite = UnselectedSprite;
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                
                if (_isSelected) image.sprite = SelectedSprite;
                else image.sprite = UnselectedSprite;
            }
        }

        public void OnPointerEnter( PointerEventData eventData )
        {
            // Hover shows even on a selected icon, and leaving restores the sprite that matches
            // IsSelected.
            image.sprite = HoverSprite;
        }

        public void OnPointerExit( PointerEventData eventData )
        {
            if (!IsSelected) image.sprite = UnselectedSprite;
            else image.sprite = SelectedSprite;
        }

        public void OnPointerClick( PointerEventData eventData )
        {
            if (!IsSelected)
            {
                // Only the sprite changes here, and IsSelected stays false until the owner sets
                // it. A click on a selected icon sends nothing.
                image.sprite = SelectedSprite;
                
                Click.Dispatch(Id);
                
            }
        }
    }

}
