/*
 * Starts a chapter from RunChapterButton. A click sets the model's FlowType to Chapter and then
 * dispatches RunChapterSignal with the clicked chapter id and true.
 */
using Common.analytics;
using Menu.constant;
using Menu.signals.control;
using Menu.view.go;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Menu.view.mediator
{
    public class RunChapterMediator : Mediator
    {
        [Inject]
        public RunChapterButton view { get; set; }

        [Inject]
        public RunChapterSignal runChapterSignal { get; set; }

        [Inject]
        public Menu.model.IMainModel Model { get; set; }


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

        public void onClick(uint chapterId)
        {
            // This is set before the dispatch, so listeners to runChapterSignal already read the
            // Chapter flow.
            Model.FlowType = GameFlowType.Chapter;
            runChapterSignal.Dispatch(chapterId, true);
        }
    }
}
