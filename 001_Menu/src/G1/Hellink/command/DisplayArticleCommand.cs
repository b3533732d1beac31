/*
 * Shows the article reached through a keyword, taking the level's first article when the id is -1.
 * It lights the article's graph node, fills the article panel and hands the presentation dialog to
 * the dialog system, with finalizeExecution as the resume callback. finalizeExecution unpauses the
 * combo bar if the dialog interrupted it, completes the panel and fires victory when HasWon has
 * been set. An already-found article skips the dialog and finalizes at once.
 */
using Common.dialog.command;
using Common.dialog.model.xml;
using Common.dialog.signal;
using G1.Hellink.model;
using G1.Hellink.signals.mediation;
using strange.extensions.command.impl;
using UnityEngine;

namespace G1.Hellink.command
{
    public class DisplayArticleCommand : Command
    {
        
        [Inject]
        public FillArticleSignal fillArticleSignal { get; set;}

        [Inject]
        public IHellinkModel model { get; set;}

        [Inject]
        public int articleId {get;set;}

        [Inject]
        public bool alreadyFound { get; set; }

        [Inject]
        public ControlDialogSignal controlDialogSignal { get; set; }
        
        [Inject]
        public PauseComboBarSignal pauseComboBarSignal { get; set; }
        
        [Inject]
        public VictorySignal victorySignal {get;set;}

        [Inject]
        public ActivateNodeSignal activateNodeSignal { get; set; }
        
        private HellinkArticle article;
        private bool hasInterrupted;
        private bool _articleFilled = false;

        public override void Execute()
        {
            // -1 is the level start: the first article's own keyword counts as found right away,
            // so AddFoundKeyword adds its score and raises the combo.
            if (articleId == -1)
            {
                article = model.FirstArticle;
                model.AddFoundKeyword(model.GetKeyword((uint)article.KeywordId));
            }
            else
                article = model.GetArticle(articleId);
                
            activateNodeSignal.Dispatch(article.KeywordId);
            
            // Revisiting a found article means no dialog and no link recount. Since _articleFilled
            // stays false, finalizeExecution fills the panel itself with the article.
            if (alreadyFound)
            {
                model.CurrentArticle = article;
                finalizeExecution(false);
                return;
            }
            
            // An article with no presentation dialog (-1) gets a null sequence, which the dialog
            // command resumes from at once.
            DialogSequence dialog = article.PresentationDialogId <= -1 ? null : model.GetDialogSequence((uint)article.PresentationDialogId);
            // Only dialogs flagged Interrupt pause the combo bar; hasInterrupted makes
            // finalizeExecution unpause it afterwards.
            if (dialog != null && dialog.Interrupt)
            {
                pauseComboBarSignal.Dispatch(true);
                hasInterrupted = true;
            }
            
            // For the first article, the link count and CurrentArticle are set later, in
            // finalizeExecution, once the dialog has ended.
            if (articleId != -1)
            {
                article.RemainingKeywords = model.CheckArticleLinks(article.Links);
                model.CurrentArticle = article;   
            }
            _articleFilled = true;
            fillArticleSignal.Dispatch(article, false);

            controlDialogSignal.Dispatch(dialog, new ResumeExecutionAfterDialog(finalizeExecution), this);
        }

        private void finalizeExecution(bool hasDialog)
        {
            if (hasInterrupted)
            {
                pauseComboBarSignal.Dispatch(false);
            }
            if (articleId == -1)
            {
                article.RemainingKeywords = model.CheckArticleLinks(article.Links);
                model.CurrentArticle = article;   
            }
            // When the panel was already filled above, null is passed so that only the second,
            // true-flagged step runs; otherwise the article itself is sent.
            fillArticleSignal.Dispatch(_articleFilled?null : article, true);
            
            // HasWon is cleared after the victory dispatch so that a later article display does
            // not fire it again.
            if (model.HasWon)
            {
                Debug.Log("Victory Signal ");
                victorySignal.Dispatch();
                Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G1_Reussite_DernierMot);
                model.HasWon = false;
            }
        }

        public void launchWinAnimation(bool hasDialog)
        {
        }
        
        /// <summary>
        /// Pooled commands are reused, so the fill and interrupt flags must be cleared.
        /// </summary>
        public override void Restore()
        {
            _articleFilled = false;
            hasInterrupted = false;
            base.Restore();
        }
    }
}
