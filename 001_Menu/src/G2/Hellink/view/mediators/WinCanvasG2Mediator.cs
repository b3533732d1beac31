/*
 * Fills and plays the win screen when WinCanvasG2Signal fires. On continue it mutes the music and
 * reports the chapter's errors and time to the main model before calling WinGame. Time is shown as
 * minutes and zero-padded seconds, and inconsistencies as found binders out of found plus
 * remaining minor ones.
 */
using Common.model.xml;
using G2.Hellink.command;
using G2.Hellink.model;
using G2.Hellink.signals.mediation;
using G2.Hellink.view.go;
using Menu.model;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;

namespace G2.Hellink.view.mediators { 

	public class WinCanvasG2Mediator : Mediator {

		[Inject]
		public WinCanvasG2View view { get; set; }

		[Inject]
		public WinCanvasG2Signal winCanvasSignalG2 { get; set; }

		[Inject]
		public IG2Model model { get; set; }

		[Inject]
		public IInjectionBinder injectionBinder { get; set; }

        public override void OnRegister ()
		{
			view.click.AddListener( FadeOut );
			winCanvasSignalG2.AddListener( launchWinAnim );
		}

		public override void OnRemove ()
		{
			view.click.RemoveListener( FadeOut );
			winCanvasSignalG2.RemoveListener( launchWinAnim );
		}

		void launchWinAnim ()
		{
			view.GetComponent<Animator> ().enabled = true;

			// Seconds below 10 get a leading zero, so 125.7 seconds shows 2' 05" and 600 shows 10'
			// 00".
			if ( Mathf.FloorToInt(model.TotalTime%60) > 9 )
			{
				view.timeText.text = Mathf.FloorToInt (model.TotalTime / 60) + "' "
					+ Mathf.FloorToInt(model.TotalTime%60) + "\"";
				
			}
			else 
			{
				view.timeText.text = Mathf.FloorToInt (model.TotalTime / 60) + "' 0"
				                     + Mathf.FloorToInt(model.TotalTime%60) + "\"";
				
			}

			int minorInconsistencies = 0;
			for( int i = 0; i < model.Sources.Count; i++ )
			{
				minorInconsistencies += model.Sources[i].binders.FindAll( ( HellinkBinder j) => {
					return !model.FoundBinders.Contains(j) && j.HasRule && !j.IsCritical;
				}).Count;
			}

			// The found count includes critical binders, so with 5 found and 3 minor ones still
			// open the text reads "5 / 8".
			view.inconsistencyText.text = model.FoundBinders.Count + " / " + ( minorInconsistencies + model.FoundBinders.Count ) ;			
			view.faultsText.text = model.TotalErrors.ToString();
			view.chapterTitle.text = model.ChapterTitle();
			view.chapterNumber.text = "Chapitre " + model.ChapterNumber();

		}

		void FadeOut ()
		{
			Singleton<MusicManager>.Instance.Mute (true, 1);
			EndG2 ();
		}

		void EndG2 ()
		{
			Debug.LogWarning ("Finished G2, must go to the next level!");

			IMainModel mainModel = null;
			try{
				mainModel = injectionBinder.GetInstance<IMainModel>();
			}catch ( InjectionException exception ) {
				Debug.Log( "There's no main model in the context " + exception.Message );
			}

			// Without a main model, as when the scene runs alone, only the lookup failure is
			// logged, and nothing is reported or advanced.
			if( mainModel != null )
			{
				mainModel.UpdateMaxG2Errors( model.TotalErrors );
				mainModel.UpdateMinG2Time( model.TotalTime );
				mainModel.WinGame();
			}

		}

	}
}
