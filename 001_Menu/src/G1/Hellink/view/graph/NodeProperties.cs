/*
 * Holds a graph node's sprites, label and images, and switches its look for the active, visible
 * and hover states. Awake finds the child Image named WhiteCircle, which the Visible setter fades.
 * DeserializeTemplate copies the id, position, sprites and label from a NodeTemplate. It also
 * keeps the image's prior sprite as the hover sprite. Active toggles the selection image, the name
 * box sprite and the Animator; Visible shows or hides the label and name box and sets full or half
 * alpha on three images.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using G1.Hellink.model.xml;
using UnityEngine;
using G1.Hellink.model;

namespace G1.Hellink.view.graph{
	public class NodeProperties : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public int Id;
        public float x;
        public float y;
        //Current sprite
        public Sprite CurrentSprite;
        public Sprite ActiveSprite;
        public Image SelectedImage; //Selected image
        public Text LabelText;
        public Image NameBoxImage;
        public Image NodeBackgroundImage;
        public Sprite NameBoxInactiveSprite;
        public Sprite NameBoxActiveSprite;
        /// <summary>
        /// The alpha that Visible=false gives the selection and background images;
        /// NodeView.SetTemplate sets both this and WhiteCircleHalfAlpha before FeedCanvas applies
        /// Visible=false.
        /// </summary>
        public float NodeHalfAlpha { get; set; }
        public float WhiteCircleHalfAlpha { get; set; }

        public string Label;

		Animator animator;

        Sprite _hoverSprite;
        Image whiteCircle;


        void Awake()
        {
            // GetComponentsInChildren also searches this object itself and by default skips
            // inactive children; whiteCircle stays null when no image matches.
            List<Image> images = new List<Image>(this.GetComponentsInChildren<Image>());
            Image WhiteCircleImage = images.Find(key => (key.gameObject.name == "WhiteCircle"));
            this.whiteCircle = WhiteCircleImage;
        }


        bool _visible = false;

        public bool Active
        {
            set
            {
                SelectedImage.gameObject.SetActive(value);

                // The Animator is fetched on first use and then reused.
                if (this.animator == null)
                {
                    this.animator = this.GetComponent<Animator>();
                }

                // The Animator runs only while the node is active, so a node animates only in that
                // state.
                if (value)
                {
                    NameBoxImage.sprite = this.NameBoxActiveSprite;
                    this.animator.enabled = true;
                }
                else
                {
                    NameBoxImage.sprite = this.NameBoxInactiveSprite;
                    this.animator.enabled = false;
                }
            }
        }

        public bool Visible
        {
            get
            {
                return _visible;
            }
            // Only the alpha changes and the colours' RGB values stay the same; hidden nodes keep
            // their images drawn at the half alphas, while the label and name box are switched off
            // entirely.
            set
            {
                this.LabelText.gameObject.SetActive(value);
                this.NameBoxImage.gameObject.SetActive(value);
                this._visible = value;
                if(value == true)
                {
                    var color = SelectedImage.color;
                    color.a = 1.0f;
                    SelectedImage.color = color;

                    color = NodeBackgroundImage.color;
                    color.a = 1f;
                    NodeBackgroundImage.color = color;

                    color = whiteCircle.color;
                    color.a = 1f;
                    whiteCircle.color = color;
                }
                else
                {
                    var color = SelectedImage.color;
                    color.a = this.NodeHalfAlpha;
                    SelectedImage.color = color;

                    color = NodeBackgroundImage.color;
                    color.a = this.NodeHalfAlpha;
                    NodeBackgroundImage.color = color;

                    color = whiteCircle.color;
                    color.a = this.WhiteCircleHalfAlpha;
                    whiteCircle.color = color;
                }
            }
        }

        public void SerializeTemplate(NodeTemplate template)
        {
            
        }

        /// <summary>
        /// A sprite path that is null or empty keeps whatever sprite the field already held, and an
        /// empty label falls back to "Mot-Clé".
        /// </summary>
        public void DeserializeTemplate(NodeTemplate template)
        {
            this.Id = template.Id;
			this.x = template.x;
			this.y = template.y;

            if(template.ActiveSpritePath != null && template.ActiveSpritePath != "")
            {
                this.ActiveSprite = Resources.Load<Sprite>(template.ActiveSpritePath);
            }

            if (template.NameBoxSpritePath != null && template.NameBoxSpritePath != "")
            {
                this.NameBoxActiveSprite = Resources.Load<Sprite>(template.NameBoxSpritePath);
            }

            if (template.NameBoxInactiveSpritePath != null && template.NameBoxInactiveSpritePath != "")
            {
                this.NameBoxInactiveSprite = Resources.Load<Sprite>(template.NameBoxInactiveSpritePath);
            }

            if(template.Label == null || template.Label == "")
            {
                this.Label = "Mot-Clé";
            }
            else
            {
                this.Label = template.Label;
            }


            // The sprite the Image has before this call becomes the hover sprite, and ActiveSprite
            // then replaces it; a null ActiveSprite leaves the Image with no sprite.
            this._hoverSprite = this.GetComponent<Image>().sprite;
            this.GetComponent<Image>().sprite = this.ActiveSprite;
            Debug.Log("template deserialized");
        }

        /// <summary>
        /// Restores the sprite saved by the last pointer enter that happened while the node was
        /// visible; before any such enter, this does nothing.
        /// </summary>
        public void OnPointerExit(PointerEventData eventData)
        {
            if(this.CurrentSprite != null)
            {
                this.GetComponent<Image>().sprite = this.CurrentSprite;
            }
        }

        /// <summary>
        /// Hidden nodes get no hover effect.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (_visible)
            {
                this.CurrentSprite = this.GetComponent<Image>().sprite;
                this.GetComponent<Image>().sprite = this._hoverSprite;
            }
        }
    }

}
