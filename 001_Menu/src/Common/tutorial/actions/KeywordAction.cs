/*
 * Tutorial step that waits for a left-click on one keyword link in the article. Execute subscribes
 * handleClick to ArticleContent.LinkClick. A matching click reports the keyword and current step
 * index to analytics, unsubscribes and advances. Right clicks and other keywords leave the step
 * waiting.
 */
using Common.analytics;
using Common.model.xml;
using UnityEngine;

namespace Common.tutorial.actions
{
	public class KeywordAction : IAction
	{
	    private string _keywordToGet;

	    public KeywordAction(string key)
	    {
	        _keywordToGet = key;
	    }

        public GameObject CurrentClickable
	    {
	        get { return null; }
	    }

        public void handleClick(string keyword,bool rightClick)
	    {
	        Debug.Log("Article Text Click " + keyword);
	        if (keyword == _keywordToGet && !rightClick)
	        {

                // The G1 controller's list is checked before G2's. When neither exists the report
                // is skipped, but the step still advances.
                if (G1TutorialController.actions != null)
                {
                    HA.I.HellinkClickTuto(keyword, G1TutorialController.actions.CurrentIndex);
                }
                else if (G2TutorialController.actions != null)
                {
                    HA.I.HellinkClickTuto(keyword, G2TutorialController.actions.CurrentIndex);
                }
                
                
                TutorialActions.ArticleContent.LinkClick.RemoveListener(handleClick);
	            TutorialActions.NextActionHolder();
            }
	    }

	    public void Execute()
        {
	            TutorialActions.ArticleContent.LinkClick.AddListener(handleClick);
	    }

	    
    }
}
