/*
 * Feeds the graph view. The model reference is handed over at registration, FeedGraphSignal passes
 * in a graph template, and ActivateNodeSignal moves the graph on to a given article.
 */
using System.Collections.Generic;
using G1.Hellink.model;
using G1.Hellink.model.xml;
using G1.Hellink.signals.mediation;
using strange.extensions.mediation.impl;

namespace G1.Hellink.view.graph
{
    public class GraphCanvasMediator : Mediator
    {
        [Inject]
        public FeedGraphSignal feedGraphSignal { get; set; }

        [Inject]
        public GraphCanvasView view { get; set; }

        [Inject]
        public ActivateNodeSignal activateNodeSignal { get; set; }

        [Inject]
        public IHellinkModel model { get; set; }

        public override void OnRegister()
        {
            feedGraphSignal.AddListener(feedGraph);
            activateNodeSignal.AddListener(activateNode);
            view.model = model;
        }

        public override void OnRemove()
        {
            feedGraphSignal.RemoveListener(feedGraph);
            activateNodeSignal.RemoveListener(activateNode);
        }

        public void feedGraph(GraphTemplate template)
        {
            view.GraphTemplate = template;
        }

        public void activateNode(int articleId)
        {
            HellinkArticle article = model.GetArticle(articleId);
            // When GetArticle returns null, nothing happens. Otherwise, the view gets the
            // article's keyword id together with the ids collected by GetAllArticleLinks.
            if (article != null)
            {
                List<int> targetArticlesWithKeywords = model.GetAllArticleLinks(article);
                view.NextArticle(article.KeywordId, targetArticlesWithKeywords);
            }
        }
    }
}
