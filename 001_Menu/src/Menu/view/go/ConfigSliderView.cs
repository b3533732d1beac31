/*
 * Links a Slider to the volume setting for configType. Value reads and writes slider.value, and
 * every change raises ValueChangedSignal with no argument.
 */
using strange.extensions.mediation.impl;
using Menu.constant;
using strange.extensions.signal.impl;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

namespace Menu.view.go
{
	public class ConfigSliderView : View
	{
		#region configs

		public VolumeType configType;

		#endregion

		#region Signals

		public Signal ValueChangedSignal = new Signal();

		#endregion


		private Slider slider;

		public float Value
		{
			get
			{
				return slider.value;
			}
			set
			{
				slider.value = value;
			}
		}

		[PostConstruct]
		public void Initialize()
		{
			slider = GetComponent<Slider>();
			// Unity's Slider also raises onValueChanged when its value is set from code.
			slider.onValueChanged.AddListener(valueChanged);
        }

        private void valueChanged(float arg0)
        {
            // The new value is not sent, so listeners read Value instead.
            ValueChangedSignal.Dispatch();
        }
	}
}
