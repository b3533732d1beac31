/*
 * Binds a Toggle on the same object to DisableMouseImage.Enabled. The toggle is refreshed from the
 * stored preference on each enable, and every change is saved back through _toggleMouseImage.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Common.mousetracking
{
	public class DisableMouseImageToggle : MonoBehaviour {

	    private Toggle EnableToggle;

	  
	    void Awake()
	    {
	        EnableToggle = GetComponent<Toggle>();

	        EnableToggle.onValueChanged.AddListener(_toggleMouseImage);
	    }

	    void OnEnable()
	    {
            if(EnableToggle != null)
            {
                EnableToggle.isOn = DisableMouseImage.Enabled;
            }
	    }

	    public void _toggleMouseImage(bool value)
	    {
            DisableMouseImage.Enabled = value;
        }

    }
}
