using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen image that catches every click while Block holds, so nothing under it can be
/// clicked until Unblock.
/// </summary>
public class FadeScript : MonoBehaviour
{
	private static FadeScript _instance;

	void Awake()
	{
		_instance = this;
		GetComponent<Image>().raycastTarget = false;
	}

	public static void Block()
	{
		if (_instance != null)
		{
			_instance.GetComponent<Image>().raycastTarget = true;
		}
	}

	public static void Unblock()
	{
		if (_instance != null)
		{
			_instance.GetComponent<Image>().raycastTarget = false;
		}
	}
}
