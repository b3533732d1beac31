/*
 * Relays score, combo and article signals to the combo-and-score view. It subscribes in OnRegister
 * and unsubscribes in OnRemove, so the view stops receiving updates once the mediator is removed.
 */
using G1.Hellink.model;
using G1.Hellink.signals.mediation;
using strange.extensions.mediation.impl;

namespace G1.Hellink.view
{
    public class ComboAndScoreMediator : Mediator
    {
        [Inject]
        public ComboAndScoreView view { get; set; }

        [Inject]
        public ScoreSignal scoreSignal { get; set; }

        [Inject]
        public ComboSignal comboSignal { get; set; }

        [Inject]
        public FillArticleSignal showArticleSignal { get; set; }

        public override void OnRegister()
        {
            scoreSignal.AddListener(scoreChange);
            comboSignal.AddListener(comboChange);
            showArticleSignal.AddListener(articleUpdate);
        }

        public override void OnRemove()
        {
            scoreSignal.RemoveListener(scoreChange);
            comboSignal.RemoveListener(comboChange);
            showArticleSignal.RemoveListener(articleUpdate);
        }

        /// <summary>
        /// Score and combo values pass through unchanged; the view handles formatting and
        /// animation.
        /// </summary>
        public void scoreChange(uint score)
        {
            view.Score = score;
        }

        public void comboChange(uint combo)
        {
            view.Combo = combo;
        }

        /// <summary>
        /// Only the article's remaining-keyword count is used. A null article leaves the displayed
        /// count unchanged, and clickActive is ignored.
        /// </summary>
        public void articleUpdate(HellinkArticle article, bool clickActive)
        {
            if (article != null)
            {
                view.RemainingKeyword = article.RemainingKeywords;
            }
        }
    }
}
