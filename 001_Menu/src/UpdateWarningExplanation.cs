using UnityEngine;

/// <summary>
/// Tells the player that a newer version of the game is out, on a panel the menu holds.
/// </summary>
public class UpdateWarningExplanation : Singleton<UpdateWarningExplanation>
{
	public GameObject UpdatePanel;

	public void ShowUpdateAvailable()
	{
		UpdatePanel.SetActive(true);
	}
}
