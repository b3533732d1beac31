/*
 * Makes a clickable rule icon that reports its Id through Click, opens or closes a sub-rules panel
 * through its Animator, and greys itself out when disabled. A mediator is expected to set Id, Text
 * and Enabled. Clicks are dropped while Enabled is false, and because _enabled starts false, every
 * click is ignored until Enabled is first set to true.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

namespace G2.Hellink.view
{
    public class RuleIconView : View, IPointerClickHandler
    {
        public Signal<uint> Click = new Signal<uint>();

        public uint Id;
        public TextMeshProUGUI text;

        public GameObject subRules;

        private bool _enabled;
        private Material _disabledMaterial;

        [PostConstruct]
        public void Initialize()
        {
            // The sub-rules panel starts hidden, so the first ShowSubRules = true takes the
            // activate path.
            subRules.SetActive(false);
        }

        public bool Active
        {
            get
            {
                return gameObject.activeSelf;
            }
            set
            {
                gameObject.SetActive(value);
            }
        }

        public bool ShowSubRules
        {
            get
            {
                return subRules.activeSelf;
            }
            set
            {
                // Nothing happens when the panel is already in the requested state, so the open
                // animation is not restarted by a repeated request.
                if (subRules.activeSelf != value)
                {
                    if (value)
                    {
                        subRules.SetActive(true);
                        // Turning the Animator off and on again makes it restart from its default
                        // state, so the open animation replays each time the panel is shown.
                        subRules.GetComponent<Animator>().enabled = false;
                        subRules.GetComponent<Animator>().enabled = true;
                    }
                    else
                    {
                        // Hiding only fires the Close trigger. This setter never deactivates
                        // subRules, so ShowSubRules keeps reading true until the object is made
                        // inactive.
                        subRules.GetComponent<Animator>().SetTrigger("Close");
                    }
                }
            }
        }

        public string Text
        {
            set
            {
                text.GetComponent<TextMeshProUGUI>().text = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
                // The Button and PointerHoverButtons components must be present on this object.
                // AddMouseImage is optional and is skipped when absent.
                GetComponent<Button>().interactable = value;
                GetComponent<PointerHoverButtons>().Enabled = value;
                Scripts.Common.AddMouseImage mouseImage = gameObject.GetComponent<Scripts.Common.AddMouseImage>();
                if (mouseImage != null) mouseImage.Enabled = value;
                if (!value)
                {
                    // A disabled icon gets a greyed material with saturation -1 and alpha lowered
                    // by 0.55; the Material is made on the first disable and kept for the next.
                    if (_disabledMaterial == null) _disabledMaterial = new Material(Shader.Find("Custom/HSVRangeShader"));
                    gameObject.GetComponent<Image>().material = _disabledMaterial;
                    gameObject.GetComponent<Image>().material.SetColor("_HSVAAdjust", new Vector4(0.0f, -1.0f, 0.0f, -0.55f));
                }
                else
                {
                    // Clearing the material returns the Image to its default UI material, which
                    // undoes the grey look.
                    gameObject.GetComponent<Image>().material = null;
                }
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // A disabled icon swallows the click, even if the Button still receives it.
            if (!_enabled) return;
            Click.Dispatch(Id);
        }
    }
}
