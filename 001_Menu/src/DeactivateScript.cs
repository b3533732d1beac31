/*
 * Turns its own GameObject off through the private DeactivateObject method.
 */
using UnityEngine;

public class DeactivateScript : MonoBehaviour {
	private void DeactivateObject()
	{
		gameObject.SetActive(false);
	}
}
