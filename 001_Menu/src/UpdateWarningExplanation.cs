using UnityEngine;

/// <summary>
/// Tells the player that a newer version of the game is out, with the panels held under it.
/// </summary>
public class UpdateWarningExplanation : Singleton<UpdateWarningExplanation>
{
	public void ShowUpdateAvailable()
	{
		foreach (Transform panel in transform)
		{
			panel.gameObject.SetActive(true);
		}
	}
}
