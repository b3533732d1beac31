/*
 * Connects one NodeView to the signals. A click on the view dispatches DisplayArticleSignal with
 * the node's id and true. Each FillArticleSignal marks this node visible and active when the
 * article's KeywordId equals the node's id; otherwise it only makes the node inactive and leaves
 * its visibility unchanged. OnRemove detaches both listeners that OnRegister added.
 */
using G1.Hellink.model;
using G1.Hellink.signals.controller;
using G1.Hellink.signals.mediation;
using strange.extensions.mediation.impl;

namespace G1.Hellink.view.graph
{
    public class NodeMediator : Mediator
    {
        [Inject]
        public NodeView view { get; set; }
        [Inject]
        public DisplayArticleSignal displayArticleSignal { get; set; }
        [Inject]
        public FillArticleSignal showArticleSignal { get; set; }
        [Inject]
        public IHellinkModel model { get; set; }

        public override void OnRegister()
        {
            this.view.Click.AddListener(nodeClick);
            this.showArticleSignal.AddListener(showArticleHandler);
        }

        public override void OnRemove()
        {
            this.view.Click.RemoveListener(nodeClick);
            this.showArticleSignal.RemoveListener(showArticleHandler);
        }

        private void nodeClick()
        {
            this.displayArticleSignal.Dispatch(this.view.Id, true);
        }

        private void showArticleHandler(HellinkArticle article, bool clickActive)
        {
            // A null article changes nothing on this node.
            if(article == null)
            {
                return;
            }
            if (article.KeywordId == this.view.Id)
            {
                this.view.Visible = true;
                this.view.Active = true;
            }
            else
            {
                this.view.Active = false;
            }
        }
    }
}
