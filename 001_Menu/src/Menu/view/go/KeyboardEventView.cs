/*
 * Polls the keyboard each frame in Update and dispatches EscapePressed once per Escape press, on
 * the frame the key goes down.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;


namespace Menu.view.go
{
	public class KeyboardEventView : View
	{
		public Signal EscapePressed = new Signal();
		public Signal EnterPressed = new Signal();

		void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape))
				EscapePressed.Dispatch();
		}
	}
}
