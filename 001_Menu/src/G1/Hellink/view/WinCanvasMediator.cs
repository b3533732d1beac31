/*
 * Shows the end-of-game summary when WinCanvasSignal fires, filling in the score, elapsed time,
 * keywords found, faults and chapter from the model. When the view's continue button is clicked,
 * the music is muted. If the injection binder can supply an IMainModel, the score is passed to
 * UpdateMaxG1Score and WinGame is called.
 */
using Menu.model;
using G1.Hellink.model;
using G1.Hellink.signals.mediation;
using UnityEngine;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.impl;

namespace G1.Hellink.view
{
    public class WinCanvasMediator : Mediator
    {
        [Inject]
        public WinCanvasView view { get; set; }

        [Inject]
        public WinCanvasSignal winCanvasSignal { get; set; }
        
        [Inject]
        public IHellinkModel model { get; set; }

        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        public override void OnRegister()
        {
            view.click.AddListener(FadeOut);
            winCanvasSignal.AddListener(launchWinAnim);
        }

        public override void OnRemove()
        {
            view.click.RemoveListener(FadeOut);
            winCanvasSignal.RemoveListener(launchWinAnim);
        }

        private void launchWinAnim()
        {
            view.Active = true;
            view.GetComponent<Animator>().enabled = true;
            view.scoreText.text = model.Score.ToString();
            // Seconds below 10 get a leading zero. For example, 125.7 seconds gives 2 minutes and
            // 5 seconds, shown as 2' 05", while 75.3 gives 1' 15".
            if (Mathf.FloorToInt(model.TotalTime % 60f) > 9)
            {
                view.timeText.text = Mathf.FloorToInt(model.TotalTime / 60f) + "' " + Mathf.FloorToInt(model.TotalTime % 60f) + "\"";
            }
            else
            {
                view.timeText.text = Mathf.FloorToInt(model.TotalTime / 60f) + "' 0" + Mathf.FloorToInt(model.TotalTime % 60f) + "\"";
            }
            // The total is found plus remaining; for example, 7 found and 3 remaining shows as 7 /
            // 10.
            int totalKeywords = model.KeywordsFound.Count + (int)model.RemainingKeywords;
            view.articlesText.text = model.KeywordsFound.Count + " / " + totalKeywords;
            view.faultsText.text = model.NbFaults.ToString();
            view.chapterTitle.text = model.ChapterTitle();
            view.chapterNumber.text = "Chapitre " + model.ChapterNumber();
        }

        private void FadeOut()
        {
            Singleton<MusicManager>.Instance.Mute(true, 1, 0f);
            EndG1();
        }

        private void EndG1()
        {
            Debug.LogWarning("Finished G1, must go to the next level!");
            IMainModel mainModel = null;
            // If GetInstance throws InjectionException, the message is logged, mainModel stays
            // null, and the score and win calls below are skipped.
            try
            {
                mainModel = injectionBinder.GetInstance<IMainModel>();
            }
            catch (InjectionException ex)
            {
                Debug.Log("There's no main model in the context " + ex.Message);
            }
            if (mainModel != null)
            {
                mainModel.UpdateMaxG1Score((int)model.Score);
                mainModel.WinGame();
            }
        }
    }
}
