/*
 * Runs the complexity choice panel. A slider picks low, middle or high complexity with a matching
 * image; the button dispatches the chosen value through click, and slider changes go out through
 * sliderValue. The panel starts hidden and closes itself on a left mouse press outside its
 * rectangle. SetAnimatorTrigger shows failure text and icons for the failure names before firing
 * the close trigger.
 */
using Common.dialog.view;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace G1.Hellink.view
{
    public class ComplexityPanelView : View, IPointerExitHandler, IEventSystemHandler
    {
        public Slider slider;

        public Button button;

        public GameObject FeedbackFail;

        public GameObject FeedbackVictory;

        public Image complexityImage;

        public Text SelectedWord;

        /// <summary>
        /// Set when the pointer leaves the panel while the left button is held, and cleared on any
        /// frame where the button is up. While it is set, outside presses do not close the panel.
        /// </summary>
        public bool preventHide;

        private Sprite _lowComplex;

        private Sprite _midComplex;

        private Sprite _highComplex;

        public Sprite _tooLow;

        public Sprite _tooHigh;

        public Sprite _wrongWord;

        /// <summary>
        /// Carries the slider value at the moment the button is pressed.
        /// </summary>
        internal Signal<float> click = new Signal<float>();

        /// <summary>
        /// Carries each value passed to SliderValueChange, or -1 when the panel closes from an
        /// outside press.
        /// </summary>
        internal Signal<float> sliderValue = new Signal<float>();

        public string LowComplexitySprite
        {
            set
            {
                _lowComplex = Resources.Load<Sprite>(value);
            }
        }

        public string MidComplexitySprite
        {
            set
            {
                _midComplex = Resources.Load<Sprite>(value);
            }
        }

        public string HighComplexitySprite
        {
            set
            {
                _highComplex = Resources.Load<Sprite>(value);
            }
        }

        [PostConstruct]
        public void Initialize()
        {
            Debug.Log("ComplexityPanelView Initialize");
            base.gameObject.SetActive(value: false);
            button.onClick.AddListener(ButtonClick);
        }

        private void ButtonClick()
        {
            click.Dispatch(slider.value);
        }

        private void Update()
        {
            // The release check runs before the outside check, so a frame with the button up
            // always clears preventHide first.
            if (!Input.GetMouseButton(0))
            {
                preventHide = false;
            }
            HideIfClickedOutside();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (Input.GetMouseButton(0))
            {
                preventHide = true;
            }
        }

        private void HideIfClickedOutside()
        {
            // All four conditions must hold: preventHide is not set, the left button was pressed
            // this frame, the panel is active, and the mouse lies outside its rectangle as seen by
            // the main camera.
            if (!preventHide && Input.GetMouseButtonDown(0) && base.gameObject.activeSelf && !RectTransformUtility.RectangleContainsScreenPoint(base.gameObject.GetComponent<RectTransform>(), Input.mousePosition, Camera.main))
            {
                Debug.Log("Clicked outside");
                SetAnimatorTrigger("CloseBasic");
                // -1 is sent in place of a slider value when the panel closes this way.
                sliderValue.Dispatch(-1f);
                Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G1_FermetureGeneralSpecialise);
            }
        }

        public void SliderValueChange(float value)
        {
            if (complexityImage != null)
            {
                // The bands are: below 0.33 is low, below 0.66 is middle, and anything else is
                // high. For example, 0.5 picks the middle sprite and 0.7 the high one.
                if (value < 0.33)
                {
                    complexityImage.sprite = _lowComplex;
                }
                else if (value < 0.66)
                {
                    complexityImage.sprite = _midComplex;
                }
                else
                {
                    complexityImage.sprite = _highComplex;
                }
            }
            // The value is dispatched even when no complexity image is assigned.
            sliderValue.Dispatch(value);
        }

        public void SetAnimatorTrigger(string animName)
        {
            if (animName == "CloseFailureTooHigh")
            {
                // Turning the feedback off and then on re-enables it even when it is already
                // showing, before its text and icons are replaced.
                FeedbackFail.SetActive(value: false);
                FeedbackFail.SetActive(value: true);
                FeedbackFail.GetComponentInChildren<TextMeshProUGUI>().text = "Ce mot est moins spécialisé.";
                // FeedbackFail must have children at index 1 and 2 that carry Image components;
                // both get the same icon.
                FeedbackFail.transform.GetChild(1).GetComponent<Image>().sprite = _tooHigh;
                FeedbackFail.transform.GetChild(2).GetComponent<Image>().sprite = _tooHigh;
            }
            else if (animName == "CloseFailureTooLow")
            {
                FeedbackFail.SetActive(value: false);
                FeedbackFail.SetActive(value: true);
                FeedbackFail.GetComponentInChildren<TextMeshProUGUI>().text = "Ce mot est plus spécialisé.";
                FeedbackFail.transform.GetChild(1).GetComponent<Image>().sprite = _tooLow;
                FeedbackFail.transform.GetChild(2).GetComponent<Image>().sprite = _tooLow;
            }
            else if (animName == "WrongWord")
            {
                FeedbackFail.SetActive(value: false);
                FeedbackFail.SetActive(value: true);
                FeedbackFail.GetComponentInChildren<TextMeshProUGUI>().text = "Mot non pertinent.";
                FeedbackFail.transform.GetChild(1).GetComponent<Image>().sprite = _wrongWord;
                FeedbackFail.transform.GetChild(2).GetComponent<Image>().sprite = _wrongWord;
            }
            // Every name except "Open" fires the CloseBasic trigger, including the three failure
            // names and any name that matches none of them.
            if (animName != "Open")
            {
                GetComponent<Animator>().SetTrigger("CloseBasic");
            }
        }

        public void Disable()
        {
            base.gameObject.SetActive(value: false);
        }

        public void DisplayFeedbackVictory()
        {
            // The feedback is activated only if it is not already active; later calls leave it as
            // it is.
            if (!FeedbackVictory.activeSelf)
            {
                FeedbackVictory.SetActive(value: true);
            }
        }
    }
}
