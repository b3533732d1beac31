/*
 * Forwards each RunTutorialButton click as RunTutorialSignal, carrying the button's Type.
 */
using Common.analytics;
using Menu.signals.control;
using Menu.view.go;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Menu.view.mediator
{
	public class RunTutorialMediator : Mediator
	{
		[Inject]
		public RunTutorialButton view { get; set; }

		[Inject]
		public RunTutorialSignal runTutorialSignal { get; set; }


		#region implemented abstract members of Mediator

		public override void OnRegister()
		{

			view.Click.AddListener(onClick);
		}

		public override void OnRemove()
		{
			view.Click.RemoveListener(onClick);
		}

		#endregion

		public void onClick()
		{
			
			runTutorialSignal.Dispatch(view.Type);
		}
	}
}
