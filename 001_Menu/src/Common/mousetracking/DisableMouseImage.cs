/*
 * Stores the "AideCurseur" preference as a float in PlayerPrefs, where 1 means enabled and a
 * missing key counts as enabled.
 */
using UnityEngine;

namespace Common.mousetracking
{
	public class DisableMouseImage {

	    public static bool Enabled
	    {
	        get
	        {


	            return PlayerPrefs.GetFloat("AideCurseur", 1f) == 1f;
	        }

	        set
	        {
	            PlayerPrefs.SetFloat("AideCurseur",value ? 1f : 0f);
	            PlayerPrefs.Save();
	        }
	    }

    }
}
