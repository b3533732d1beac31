/*
 * Fills the article title view from FillArticleSignal. Each frame, it also adds elapsed time to
 * the model's TotalTime while neither a dialog nor the pause menu is active; the win screen later
 * shows that total.
 */
using G1.Hellink.model;
using G1.Hellink.signals.mediation;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace G1.Hellink.view
{
    public class ArticleTitleMediator : Mediator
    {
        [Inject]
        public FillArticleSignal articleSignal { get; set; }

        [Inject]
        public ArticleTitleView view { get; set; }

        [Inject]
        public IHellinkModel model { get; set; }

        public override void OnRegister()
        {
            Debug.Log("ArticleTitleMediator.OnRegister");
            articleSignal.AddListener(fillTitle);
        }

        public override void OnRemove()
        {
            articleSignal.RemoveListener(fillTitle);
        }

        public void fillTitle(HellinkArticle article, bool clickActive)
        {
            // A null article leaves the current logo and title in place. The clickActive flag is
            // not used here.
            if (article != null)
            {
                view.Logo = article.ProviderLogoName;
                view.Text = article.ProviderTitle;
            }
        }

        private void Update()
        {
            if (!Common.dialog.view.DialogView.IsRunning && !Menu.view.go.MenuScreenView.IsPauseMenuActive)
            {
                model.TotalTime += Time.deltaTime;
            }
        }
    }
}
