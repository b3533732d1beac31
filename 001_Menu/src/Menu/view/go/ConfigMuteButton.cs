/*
 * Links a Toggle to the mute setting for configType. Value reads and writes toggle.isOn, and every
 * toggle change is passed on through ValueChangedSignal.
 */
using strange.extensions.mediation.impl;
using Menu.constant;
using strange.extensions.signal.impl;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

namespace Menu.view.go
{
	public class ConfigMuteButton : View
	{
		#region configs

		public VolumeType configType;

		#endregion

		#region Signals

		public Signal<bool> ValueChangedSignal = new Signal<bool>();

		#endregion


		private Toggle toggle;

		/// <summary>
		/// toggle is only assigned in Initialize, so Value can't be used before injection.
		/// </summary>
		public bool Value
		{
			get
			{
				return toggle.isOn;
			}
			set
			{
				toggle.isOn = value;
			}
		}

		[PostConstruct]
		public void Initialize()
		{
			toggle = GetComponent<Toggle>();
			// Unity's Toggle also raises onValueChanged when isOn changes from code, for example
			// through Value.
			toggle.onValueChanged.AddListener(valueChanged);
        }

        private void valueChanged(bool arg0)
        {
            ValueChangedSignal.Dispatch(arg0);
        }
	}
}
