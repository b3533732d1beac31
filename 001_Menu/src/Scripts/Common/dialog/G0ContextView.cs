using Common.dialog.signal;
using strange.extensions.context.impl;
using UnityEngine;

namespace Scripts.Common.dialog
{
	/// <summary>
	/// Starts the story chapter's context. It sits on the chapter's camera, above the dialog view
	/// and the backgrounds.
	/// </summary>
	public class G0ContextView : ContextView
	{
		/// <summary>
		/// Holds one child per background, named as the dialog XML names it.
		/// </summary>
		public Transform Backgrounds;

		void Awake()
		{
			context = new G0Context(this);
		}

		/// <summary>
		/// The first sequence starts once the scene's views are awake, so the dialog view hears it.
		/// </summary>
		void Start()
		{
			((MVCSContext)context).injectionBinder.GetInstance<G0StartSignal>().Dispatch();
		}

		/// <summary>
		/// Shows the background the dialog XML names and hides the others.
		/// </summary>
		public void activateBackground(string background)
		{
			foreach (Transform child in Backgrounds)
			{
				child.gameObject.SetActive(child.name == background);
			}
		}
	}
}
