/*
 * Handles a correct keyword choice: it clears the article panel, scores the keyword, reports how
 * many keywords remain, decides whether the game is won and lights the node. It keeps itself alive
 * with Retain, blocks input through FadeScript and waits on DelayAnimation. After the wait,
 * _displayNextArticle releases the command and asks for the next article. Meanwhile a feedback
 * panel showing the points gained is spawned at the stored complexity panel position.
 */
using G1.Hellink.constants;
using G1.Hellink.model;
using G1.Hellink.signals.controller;
using G1.Hellink.signals.mediation;
using strange.extensions.command.impl;
using UnityEngine;
using Common;
using Common.dialog.command;
using TMPro;


namespace G1.Hellink.command
{
    public class KeywordFoundCommand : Command
    {
        /// <summary>
        /// Serves both as an article id and as a keyword id, because articles are looked up by
        /// their KeywordId.
        /// </summary>
        [Inject]
        public int nextArticle { get; set; }

        [Inject]
        public IHellinkModel model { get; set;}
        
        [Inject]
        public DisplayArticleSignal displayArticleSignal { get; set;}

        [Inject]
        public FillArticleSignal fillArticleSignal { get; set;}

        [Inject]
        public UpdateKeywordsFoundSignal foundSignal { get; set;}
        
        [Inject]
        public ActivateNodeSignal activateNodeSignal { get; set; }

        private HellinkArticle article;
        private Keyword keyword;

        public override void Execute()
        {
            //Clean current article panel
            fillArticleSignal.Dispatch(null, false);
            Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G1_Reussite_BonnePrecision);
            
            //Find the core article
            article = model.GetArticle(nextArticle);
            keyword = model.GetKeyword((uint) nextArticle);

            // Score is read before and after AddFoundKeyword, so diffScore is the exact gain with
            // the combo included; an already-found keyword yields 0.
            int score = (int) model.Score;
            //Add the keyword to foundKeyword list in the model
            model.AddFoundKeyword(keyword);
            int diffScore = (int) model.Score - score;
            foundSignal.Dispatch(model.RemainingKeywords);

            Debug.Log("Keyword Found, next Article is " + article.KeywordId);
            // Winning is checked only here; DisplayArticleCommand acts on HasWon when the next
            // article finishes.
            model.HasWon = model.RemainingKeywords == 0 || keyword.Winning;

            // Retain keeps the command from being released when Execute returns;
            // _displayNextArticle balances it with Release.
            Retain();
            
            FadeScript.Block();
            DelayAnimation.Instance.Wait(new ResumeAfterWaiting(_displayNextArticle), 2);
            
            activateNodeSignal.Dispatch(nextArticle);

            //Animation de score gagné ICI
            string complexity = keyword.ToString().Split('[', ']')[1];
            
            Vector3 instancePanelPos = new Vector3();
            instancePanelPos = model.PosComplexityPanel;

            GameObject prefabComplexityPanel = GameObject.Instantiate(Resources.Load<GameObject>("FeedbackG1_Link_OK"));

            prefabComplexityPanel.transform.SetParent(GameObject.Find("MainCanvas").transform, false);
            prefabComplexityPanel.transform.localScale = Vector3.one;
            
            prefabComplexityPanel.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            // Takes x and y from the stored complexity panel position and keeps the prefab's own
            // z.
            prefabComplexityPanel.GetComponent<RectTransform>().position = new Vector3(instancePanelPos.x, instancePanelPos.y, prefabComplexityPanel.GetComponent<RectTransform>().position.z);
            // For a new keyword, AddFoundKeyword has already raised ComboMultiplier, so
            // subtracting one gives the multiplier used for this score.
            prefabComplexityPanel.GetComponent<ShowFeedbackLink>().InitializeFeedback(complexity, diffScore, (int)model.ComboMultiplier - 1);
            
        }

        /// <summary>
        /// Wait callback: it must run exactly once to balance both Retain and FadeScript.Block.
        /// </summary>
        public void _displayNextArticle()
        {
            Release();
            FadeScript.Unblock();
            fillArticleSignal.Dispatch(null, true);
            displayArticleSignal.Dispatch(nextArticle, false);
        }
    }
}
