/*
 * Keeps the score panel and the play timer up to date. The timer adds each frame's duration to the
 * model's TotalTime while no dialog or pause menu is showing, and stops for good once
 * WinCanvasG2Signal fires. The counts of remaining and found inconsistencies and the error total
 * are refreshed after a binder is found, after a rules failure and when a new source arrives.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using G2.Hellink.model;
using G2.Hellink.signals.mediation;
using G2.Hellink.view.go;

namespace G2.Hellink.view.mediators
{
    public class RemainingBinderMediator : Mediator
    {
        [Inject]
        public RemainingBinderView view { get; set; }

        [Inject]
        public UpdateFoundBindersSignal foundBinderSignal { get; set; }

        [Inject]
        public FailureRulesSignal failureRulesSignal {get; set;}

        [Inject]
        public WinCanvasG2Signal winCanvasSignalG2 { get; set; }

        [Inject]
        public UpdateSourceSignal updateSourceSignal {get; set;}
        
        [Inject]
        public IG2Model model { get; set;}

        /// <summary>
        /// This starts true and is only set to false by stopTimer; nothing here turns it back on.
        /// </summary>
        private bool TimerActivated = true;

        public override void OnRegister()
        {
            winCanvasSignalG2.AddListener(stopTimer);
            foundBinderSignal.AddListener(updateView);
            failureRulesSignal.AddListener(updateView);
            updateSourceSignal.AddListener(launchUpdate);
        }

        public override void OnRemove()
        {
            winCanvasSignalG2.RemoveListener(stopTimer);
            foundBinderSignal.RemoveListener(updateView);
            failureRulesSignal.RemoveListener(updateView);
            updateSourceSignal.RemoveListener(launchUpdate);
        }

        void Update()
        {
            if (TimerActivated && !Common.dialog.view.DialogView.IsRunning && !Menu.view.go.MenuScreenView.IsPauseMenuActive)
            {
                model.TotalTime += Time.deltaTime;
                // Seconds below 10 get a leading zero. A TotalTime of 125.7 gives 2 minutes and 5
                // seconds, shown as 2' 05", while 130.2 is shown as 2' 10".
                if (Mathf.FloorToInt(model.TotalTime % 60) > 9)
                    view.TimeSinceLaunchText.text = Mathf.FloorToInt(model.TotalTime / 60).ToString() + "' " + Mathf.FloorToInt(model.TotalTime % 60).ToString() + "\"";
                else
                    view.TimeSinceLaunchText.text = Mathf.FloorToInt(model.TotalTime / 60).ToString() + "' 0" + Mathf.FloorToInt(model.TotalTime % 60).ToString() + "\"";
            }
        }

        public void updateView()
        {
            view.CurrentSourceMajorRemaining = model.CurrentSourceMajorRemaining;
            view.CurrentSourceMinorRemaining = model.CurrentSourceMinorRemaining;
            // Found binders are split by IsCritical: non-critical ones count as minor
            // inconsistencies and critical ones as major.
            view.MinorInconsistenciesText.text = model.FoundBinders.FindAll(i => !i.IsCritical).Count.ToString();
            view.MajorInconsistenciesText.text = model.FoundBinders.FindAll(i => i.IsCritical).Count.ToString();
            // The fault icon is highlighted only when the shown error count changes, so repeated
            // refreshes with the same total do not replay the animation.
            if (view.NbFaultsText.text != model.TotalErrors.ToString())
            {
                view.IconFault.GetComponent<DelayAnimation>().LaunchDelayAnim("Highlight", 0.4f);
                view.NbFaultsText.text = model.TotalErrors.ToString();
            }
        }

        public void launchUpdate(HellinkSource source)
        {
            updateView();
        }

        void stopTimer()
        {
            TimerActivated = false;
        }
    }
}
