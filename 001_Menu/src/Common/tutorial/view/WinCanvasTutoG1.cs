/*
 * Holds references to a tutorial win screen's button and text fields. Active maps to the object's
 * own active flag, and Awake hides the object the first time it wakes, so it stays hidden until
 * Active is set true.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Debug = UnityEngine.Debug;

namespace Common.tutorial.view
{
    public class WinCanvasTutoG1 : MonoBehaviour
    {
		public Button continueButton;
		public TextMeshProUGUI scoreText;
		public TextMeshProUGUI timeText;
		public TextMeshProUGUI articlesText;
		public TextMeshProUGUI faultsText;
		public TextMeshProUGUI chapterTitle;
		public TextMeshProUGUI chapterNumber;

		void Awake()
		{
			Active = false;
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
	}
}
