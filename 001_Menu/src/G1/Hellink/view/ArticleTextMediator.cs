/*
 * Connects the article view to the level. At registration it gives the view the level colours and
 * the found keywords, then relays link clicks out as KeywordSelectedSignal and relays fill, colour
 * and disable signals in to the view. OnRemove takes off exactly the listeners OnRegister added,
 * so a removed view gets no further dispatches.
 */
using G1.Hellink.model;
using G1.Hellink.signals.controller;
using G1.Hellink.signals.mediation;
using TMPro;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace G1.Hellink.view
{
    /// <summary>
    /// Fills the article text and recolours its links; a clicked link becomes the selected keyword.
    /// </summary>
    public class ArticleTextMediator : Mediator
    {
        [Inject]
        public ArticleTextView view { get; set; }

        [Inject]
        public IHellinkModel model { get; set; }

        [Inject]
        public KeywordSelectedSignal keywordSelectedSignal { get; set; }

        [Inject]
        public FillArticleSignal fillArticleSignal { get; set; }

        [Inject]
        public UpdateKeywordColorFromPanelSignal colorSignal { get; set; }

        [Inject]
        public DisableKeywordSignal disableKeywordSignal { get; set; }

        public override void OnRegister()
        {
            view.KeywordColors = model.LevelColors;
            view.FoundKeywords = model.KeywordsFound;
            view.WordSelected.AddListener(wordSelected);
            fillArticleSignal.AddListener(fillArticle);
            colorSignal.AddListener(updateColor);
            // The method group yields an equal delegate each time, so the RemoveListener call in
            // OnRemove matches this one.
            disableKeywordSignal.AddListener(view.AddDisabledLink);
        }

        public override void OnRemove()
        {
            view.WordSelected.RemoveListener(wordSelected);
            fillArticleSignal.RemoveListener(fillArticle);
            colorSignal.RemoveListener(updateColor);
            disableKeywordSignal.RemoveListener(view.AddDisabledLink);
        }

        private void wordSelected(TMP_LinkInfo link)
        {
            // G1Context binds this signal to KeywordSelectedCommand, which stores the link and
            // opens the complexity panel.
            keywordSelectedSignal.Dispatch(link);
        }

        /// <summary>
        /// A null article keeps the text shown and only turns clicks on or off.
        /// </summary>
        private void fillArticle(HellinkArticle article, bool clickActive)
        {
            if (article != null)
            {
                view.FillArticleText(article.ArticleContent);
            }
            view.ClickActive = clickActive;
        }

        private void updateColor(Color32 color, TMP_LinkInfo link)
        {
            // The signal passes colour then link; the view takes them in the other order.
            view.UpdateKeywordColorFromSlider(link, color);
        }
    }
}
