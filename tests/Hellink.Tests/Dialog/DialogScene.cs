using Common.dialog.view;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hellink.Tests.Dialog
{
	/// <summary>
	/// The dialog player as a scene holds it: the flash found by its tag, and the dialog view with
	/// its panel (animator, text box, click zone, next button), title and character images.
	/// </summary>
	public static class DialogScene
	{
		/// <summary>
		/// Adds the flash and the dialog view under the parent (a canvas under the context view),
		/// then wakes the view, which registers with the context above it.
		/// </summary>
		public static DialogView Add(GameObject parent)
		{
			Part<Animator>(parent, "Flash").gameObject.tag = "Flash";
			GameObject root = Part<RectTransform>(parent, "DialogView").gameObject;
			root.SetActive(false);
			DialogView view = root.AddComponent<DialogView>();
			view.DialogPanel = Part<Animator>(root, "DialogPanel").gameObject;
			view.Dialog_Image = Part<Image>(view.DialogPanel, "Dialog_Image");
			view.Dialog_Image.gameObject.AddComponent<DialogTextBehaviour>();
			view.DialogText = Part<TextMeshProUGUI>(view.DialogPanel, "DialogText");
			view.DialogText.gameObject.AddComponent<Common.dialog.view.text.DialogScaler>();
			view.NextButton = Part<Button>(view.DialogPanel, "NextButton");
			view.TitleText = Part<Text>(root, "TitleText");
			view.TitleBackground = Part<Image>(root, "TitleBackground");
			view.CharacterOne = Part<Image>(root, "CharacterOne");
			view.CharacterOne.gameObject.AddComponent<Animator>();
			view.CharacterTwo = Part<Image>(root, "CharacterTwo");
			view.CharacterTwo.gameObject.AddComponent<Animator>();
			view.Highlight = Part<Image>(root, "Highlight");
			view.CharacterHighlightColor = Color.white;
			view.CharacterSaturateColor = new Color(0.5f, 0.5f, 0.5f);
			root.SetActive(true);
			return view;
		}

		private static T Part<T>(GameObject parent, string name) where T : Component
		{
			GameObject part = new GameObject(name, typeof(RectTransform));
			part.transform.SetParent(parent.transform, false);
			return part.GetComponent<T>() ?? part.AddComponent<T>();
		}
	}
}
