/*
 * Shows its Image for a flash, then hides it and disables the Animator; the Image ignores
 * raycasts.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlashScript : MonoBehaviour {

	private void Awake()
	{
		gameObject.GetComponent<Image>().raycastTarget = false;
	}

	void LaunchFlash()
	{
		this.GetComponent<Image>().enabled = true;
	}

	void EndFlash()
	{
		this.GetComponent<Image>().enabled = false;
		this.GetComponent<Animator>().enabled = false;
	}
}
