/*
 * Handles a click on a link in article text by finding the current source's binder whose cleaned
 * keyword matches the link text. If that binder has not been found yet, the command makes it the
 * current binder, stores the clicked link on it and dispatches the selection and show-rules
 * signals. A binder that is already found stops the command before any sound plays.
 */
using Common.analytics;
using G2.Hellink.model;
using G2.Hellink.signals.mediation;
using strange.extensions.command.impl;
using TMPro;
using UnityEngine;

namespace G2.Hellink.command
{
	public class ArticleLinkClickedCommand : Command
	{
		[Inject]
		public TMP_LinkInfo keyword { get; set; }

		[Inject]
		public IG2Model model { get; set; }

		[Inject]
		public SelectedBinderSignal selectedBinderSignal { get; set; }

		[Inject]
		public HideElementSignal hideElementSignal {get; set; }

		[Inject]
		public ShowRulesSignal showRulesSignal { get; set; }
	

		public override void Execute ()
		{
			HellinkBinder b = model.GetBinder( keyword.GetLinkText() );
			
			// A null binder is never in the found list, so a link with no matching binder still
			// plays the opening sound below but selects nothing.
			if (model.FoundBinders.IndexOf(b) > -1 ) return;

			Singleton<MusicManager>.Instance.LaunchSound (SoundsEnum.G2_RechercheOuverture);
			
			if( b != null )
			{
				HA.I.HellinkClickOnParagraph((int) model.CurrentSource.Id, (int)b.Id );
				model.CurrentBinder = b;
			
				b.LinkInfo = keyword;

				selectedBinderSignal.Dispatch(b);
				Singleton<MusicManager>.Instance.LaunchSound (SoundsEnum.G2_ParagrapheSelection);
				showRulesSignal.Dispatch(true);
			}


		}

		

		
	}
}
