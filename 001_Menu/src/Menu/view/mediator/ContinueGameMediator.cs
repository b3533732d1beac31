/*
 * Drives the continue button. Each ConfigSignal refreshes whether the button is shown and what it
 * is titled, based on the saved chapter. A click dispatches ContinueGameSignal(false), where
 * NewGameMediator sends true.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Common.analytics;
using Menu.signals.control;
using Menu.constant;
using Menu.signals;
using Menu.model.xml;
using Menu.model;
using Common.dialog;
using Newtonsoft.Json;


namespace Menu.view.mediator
{
    public class ContinueGameMediator : Mediator

    {
        #region Inject

        [Inject]
        public go.ContinueGameButton view { get; set; }

        [Inject]
        public ContinueGameSignal continueGameSignal { get; set; }
        
		[Inject]
		public IMainModel mainModel { get; set; }

        [Inject]
        public signals.mediate.ConfigSignal configSignal { get; set; }

        #endregion

        public override void OnRegister()
        {
            view.Click.AddListener(onClick);
			configSignal.AddListener(setButtonLabel);
        }

		private void setButtonLabel(HellinkConfig config)
		{
			HellinkChapter chapter = mainModel.GetChapter(mainModel.SaveChapterId);
			// A save chapter id of 2 is handled the same as having no chapter to continue.
			if(mainModel.SaveChapterId == 2)
            {
                chapter = null;
            }
			      // The button is shown only when there is a chapter to continue. It is labelled
			      // with that chapter's ChapterTitle, or left empty when there is none.
			      view.Active = chapter != null;
            view.TitleText = chapter != null ? chapter.ChapterTitle : "";
		}

        public override void OnRemove()
        {
            view.Click.RemoveListener(onClick);
            configSignal.RemoveListener(setButtonLabel);
        }

        public void onClick()
        {
           
            continueGameSignal.Dispatch(false);
        }
    }
}
