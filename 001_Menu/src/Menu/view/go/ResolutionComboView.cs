/*
 * Wraps a Dropdown on the same object and turns a picked entry of the form WIDTHxHEIGHT into a
 * Resolution dispatched on resolutionSignal.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using MenuConstant = Menu.constant;

namespace Menu.view.go
{
	public class ResolutionComboView : View
	{
		public Signal<Resolution> resolutionSignal = new Signal<Resolution>();

		private Resolution resolution;
		private Dropdown dropdown;
		
		/// <summary>
		/// Runs after injection. It must come before AddOptions or any selection, since both use
		/// dropdown.
		/// </summary>
		[PostConstruct]
		public void Initialize()
		{
			dropdown = GetComponent<Dropdown>();
			dropdown.onValueChanged.AddListener(valueChanged);
		}
		
		public void AddOptions(List<string> options)
		{
			dropdown.ClearOptions();
			dropdown.AddOptions(options);
		}

		
		public void valueChanged(int arg0)
		{
			// For "1280x720", the split gives "1280" and "720", so width is 1280 and height is
			// 720; the refresh rate stays at its default.
			var arr = dropdown.options[arg0].text.Split('x');

			resolution.width = int.Parse(arr[0]);
			resolution.height = int.Parse(arr[1]);

			resolutionSignal.Dispatch(resolution);
		}
	}
}
