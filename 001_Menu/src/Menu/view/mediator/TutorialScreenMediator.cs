/*
 * Shows a TutorialScreenView only when the Tutorial screen is signalled and the current chapter's
 * mode matches the view's TutorialType. For example, a G1 view is shown for G1 or G1Tuto chapters,
 * and a G2 view for G2 or G2Tuto chapters.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Menu.constant;
using Menu.signals;
using Menu.model;
using Menu.view.go;

namespace Menu.view.mediator
{
    public class TutorialScreenMediator : Mediator
    {
        [Inject]
        public ScreenSignal screenSignal { get; set; }

        [Inject]
        public TutorialScreenView view { get; set; }

        [Inject]
        public IMainModel model { get; set; }

        public override void OnRegister()
        {
            screenSignal.AddListener(updateView);
        }

        public override void OnRemove()
        {
            screenSignal.RemoveListener(updateView);
        }

        public void updateView(ScreenType type, bool isVisible)
        {
            // The view is hidden first, so any other screen type, a missing chapter, or an
            // unmatched TutorialType leaves it hidden.
            view.Active = false;
            if (type == ScreenType.Tutorial)
            {
                var chapter = model.GetCurrentChapter();
                if (chapter == null)
                {
                    return;
                }

                GameModeType chapterType = chapter.Type;
                if (view.TutorialType == TutorialScreenType.G1)
                {
                    view.Active = chapterType == GameModeType.G1 || chapterType == GameModeType.G1Tuto;
                }
                else if (view.TutorialType == TutorialScreenType.G2)
                {
                    view.Active = chapterType == GameModeType.G2 || chapterType == GameModeType.G2Tuto;
                }
            }
        }
    }
}
