/*
 * Confirmation box view: Start wires the valid and cancel buttons and hides the box, so it stays
 * hidden until something sets Active to true. Either button dispatches Validate and then hides the
 * box again.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System;
using constant = Menu.constant;


namespace Menu.view.go
{
	public class ValidBoxView : View
	{
		public Signal<bool> Validate = new Signal<bool>();
		public Button ValidButton;
		public Button CancelButton;
		public constant.ValidBoxViewType Type;

		protected override void Start ()
		{
			ValidButton.onClick.AddListener(_validClick);
			CancelButton.onClick.AddListener(_cancelClick);
			Active = false;
		}
		public bool Active
		{
			get
			{
				return this.gameObject.activeSelf;
			}
			set
			{
				this.gameObject.SetActive(value);
			}
		}

		/// <summary>
		/// Ends the analytics session for the return-to-landing and quit types, passing false and
		/// true respectively, then dispatches Validate with false; cancel dispatches true.
		/// </summary>
		public void _validClick()
		{
			switch (Type) {
			case constant.ValidBoxViewType.ReturnToLanding:
				Common.analytics.HA.I.HellinkEndSession(false);
				break;
			case constant.ValidBoxViewType.QuitGame:
				Common.analytics.HA.I.HellinkEndSession(true);
				break;
			}

			Validate.Dispatch(false);
			Active = false;
		}

		public void _cancelClick()
		{
			Validate.Dispatch(true);
			Active = false;
		}
	}
}
