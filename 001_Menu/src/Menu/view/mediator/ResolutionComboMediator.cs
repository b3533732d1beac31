/*
 * Connects ResolutionComboView to the config. A resolution picked in the combo is dispatched as
 * ChangeResolutionSignal, and each ConfigSignal passes the config's AvailableResolutions to the
 * combo.
 */
using Menu.view.go;
using Menu.signals.control;
using Menu.signals.mediate;
using Menu.model.xml;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Menu.view.mediator
{
	public class ResolutionComboMediator : Mediator
	{
		[Inject]
		public ResolutionComboView view { get; set; }

		[Inject]
		public ChangeResolutionSignal changeResolutionSignal { get; set; }

		[Inject]
		public ConfigSignal configSignal { get; set; }

		#region implemented abstract members of Mediator

		public override void OnRegister()
		{
			view.resolutionSignal.AddListener(updateResolution);
			configSignal.AddListener(updateView);
		}

		public override void OnRemove()
		{
			view.resolutionSignal.RemoveListener(updateResolution);
			configSignal.RemoveListener(updateView);
		}

		#endregion

		public void updateResolution(Resolution resolution)
		{
			changeResolutionSignal.Dispatch(resolution);
		}

		public void updateView(HellinkConfig config)
		{
			// This runs on every ConfigSignal, not only the first one.
			view.AddOptions(config.AvailableResolutions);
		}
	}
}
