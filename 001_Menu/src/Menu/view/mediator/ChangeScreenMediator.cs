/*
 * Routes a ChangeScreenButton click to OpenScreenSignal. For a Chapters0 button, while PlayerPrefs
 * has no "HasBeenAskedAnalytics" key, it shows the DiscardSave valid box instead and passes
 * openScreenSignal to SaveWarningExplanation. Buttons whose target is Tutorial also listen to
 * ScreenSignal so that they can hide themselves.
 */
using Menu.view.go;
using Menu.constant;
using Menu.signals;
using strange.extensions.mediation.impl;
using Menu.model;
using Common.message;
using Menu.signals.control;
using Common.analytics;
using Menu.model.xml;
using Menu.signals.mediate;
using UnityEngine;

namespace Menu.view.mediator
{
    public class ChangeScreenMediator : Mediator
    {
        [Inject]
        public ChangeScreenButton view { get; set; }

        [Inject]
        public OpenScreenSignal openScreenSignal { get; set; }
        [Inject]
        public ScreenSignal screenSignal { get; set; }
        [Inject]
        public ShowValidBoxSignal showValidBoxSignal { get; set; }

        [Inject]
        public IMainModel model { get; set; }
        public override void OnRegister()
        {
            view.screenTypeSignal.AddListener(changeScreen);

            // OnRemove tests the same condition, so OnClickScreenType must not change while the
            // mediator is registered, or the listener is never removed.
            if (view.OnClickScreenType == ScreenType.Tutorial)
            {
                screenSignal.AddListener(handleScreenSignal);
            }

        }

        public override void OnRemove()
        {
            view.screenTypeSignal.RemoveListener(changeScreen);

            if (view.OnClickScreenType == ScreenType.Tutorial)
            {
                screenSignal.RemoveListener(handleScreenSignal);
            }

        }

        public void changeScreen(ScreenType type)
        {
            // This tests the button's configured type, not the argument. The view always
            // dispatches OnClickScreenType, so the two are equal.
            if (view.OnClickScreenType == ScreenType.Chapters0 && !PlayerPrefs.HasKey("HasBeenAskedAnalytics"))
            {
                SaveWarningExplanation.Instance.DirtyChapterButtonHack(openScreenSignal);

                showValidBoxSignal.Dispatch(ValidBoxViewType.DiscardSave, true);
            }
            else
            {
                openScreenSignal.Dispatch(type);
            }
        }


        public void handleScreenSignal(ScreenType type, bool isVisible)
        {
            if (type == ScreenType.PauseMenu & isVisible)
            {
                HellinkChapter chapter = model.GetCurrentChapter();
                if (chapter != null)
                {
                    // When the pause menu opens, the button hides during a G1Tuto chapter and
                    // shows otherwise. With no current chapter, its visibility is left as it was.
                    view.gameObject.SetActive(chapter.Type != GameModeType.G1Tuto);
                }
            }
        }
    }
}
