/*
 * Ties the article view to the game flow. Each new source from UpdateSourceSignal relaunches the
 * article display with that source's content and provider name. Keyword links clicked in the text
 * are passed on through ArticleLinkClickedSignal, and keyword colour sets from KeywordColorSignal
 * are handed to the view.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using G2.Hellink.constants;
using G2.Hellink.view.go;
using G2.Hellink.signals.mediation;
using G2.Hellink.signals.controller;
using Common.model.xml;
using Common.signals;
using G2.Hellink.model;
using TMPro;

namespace G2.Hellink.view.mediators
{
    public class ArticleContentMediator : Mediator
    {
        [Inject]
        public ArticleContentView view { get; set; }

        [Inject]
        public UpdateSourceSignal updateSourceSignal { get; set; }

        [Inject]
        public ArticleLinkClickedSignal articleLinkClickedSignal { get; set; }

        [Inject]
        public KeywordColorSignal keywordColorSignal { get; set; }

        [Inject]
        public IG2Model model { get; set; }
        public override void OnRegister()
        {
            Debug.Log("ArticleContentMediator::OnRegister");
            updateSourceSignal.AddListener(updateView);
            view.KeywordClick.AddListener(keywordClicked);
            keywordColorSignal.AddListener(updateColors);
            // The found binders are given to the view once, at registration, and no handler here
            // assigns them again.
            view.FoundBinders = model.FoundBinders;
        }

        public override void OnRemove()
        {
            updateSourceSignal.RemoveListener(updateView);
            view.KeywordClick.RemoveListener(keywordClicked);
            keywordColorSignal.RemoveListener(updateColors);
        }

        public void updateView(HellinkSource source)
        {
            view.LaunchUpdateArticle(source.ArticleContent, source.ProviderName);
        }

        public void keywordClicked(TMP_LinkInfo keyword)
        {
            // The TMP link info is forwarded unchanged, so the listener decides what the link id
            // means.
            articleLinkClickedSignal.Dispatch(keyword);
        }

        public void updateColors(HellinkKeywordColors colors)
        {
            view.Colors = colors;
        }
    }
}
