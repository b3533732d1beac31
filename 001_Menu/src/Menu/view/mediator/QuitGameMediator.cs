/*
 * Handles QuitGameButton clicks. Without a warning, it calls HA.I.OnBeforeQuit and quits the
 * application 0.5 seconds later. With a warning, it first shows the QuitGame valid box and waits
 * for the answer.
 */
using Menu.constant;
using Menu.signals.mediate;
using Menu.signals.control;
using UnityEngine;
using Common.analytics;
using strange.extensions.mediation.impl;

namespace Menu.view.mediator
{
    public class QuitGameMediator : Mediator
    {
        [Inject]
        public ShowValidBoxSignal ValidBoxSignal { get; set; }

        [Inject]
        public ValidDiscardSaveSignal DiscardSaveSignal { get; set; }

        [Inject]
        public view.QuitGameButton view { get; set; }

        public override void OnRegister()
        {
            view.Click.AddListener(onClick);
        }

        public override void OnRemove()
        {
            view.Click.RemoveListener(onClick);
        }

        private void onClick(bool showWarningPopup)
        {
            if (showWarningPopup)
            {
                ValidBoxSignal.Dispatch(ValidBoxViewType.QuitGame, true);
                // AddOnce removes the listener after one answer. ValidBoxMediator also clears all
                // listeners when the box hides.
                DiscardSaveSignal.AddOnce(_exitGame);
            }
            else
            {
                HA.I.OnBeforeQuit();
                // Invoke finds QuitGame by its name, so renaming that method breaks this call
                // without any compile error.
                Invoke("QuitGame", 0.5f);
            }
        }

        private void _exitGame(bool canceled)
        {
            // A cancelled box leaves the game running.
            if (canceled)
            {
                return;
            }
            HA.I.OnBeforeQuit();
            Invoke("QuitGame", 0.5f);
        }

        private void QuitGame()
        {
            Application.Quit();
        }

    }
}
