/*
 * Tutorial combo bar backed by a Slider on the same object; Value writes straight to the slider.
 * On Start it finds the child Images named "Mask" and "Overlay" and sets the overlay's width to
 * the mask's width, keeping the overlay's height.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.UI;

namespace Common.tutorial
{
	public class TutorialComboBarView : MonoBehaviour 
	{
        private Image overlay;
        private Image mask;

	    private Slider slider;


		// Use this for initialization
		void Start ()
		{

		    foreach (Image child in GetComponentsInChildren<Image>())
		    {
		        // If several children share a name, the last one found is kept.
		        if (child.gameObject.name == "Mask")
		        {
		            mask = child;
		        }
		        else if (child.gameObject.name == "Overlay")
		        {
		            overlay = child;
		        }

            }

		    slider = GetComponent<Slider>();

            var origSize = overlay.GetComponent<RectTransform>().sizeDelta;

            overlay.GetComponent<RectTransform>().sizeDelta = new Vector2(mask.GetComponent<RectTransform>().rect.width,origSize.y);
        }

	    public float Value
	    {
	        set
	        {
	            slider.value = value;
	        }
	    }

	}
}
