/*
 * Tutorial step that waits for a right-click on one keyword link. Execute subscribes to
 * ArticleContent.LinkClick, and a matching click unsubscribes and advances; left clicks and other
 * keywords leave the step waiting.
 */
using UnityEngine;

namespace Common.tutorial.actions
{
	public class KeywordRightClickAction : IAction
	{

	    private string _keywordToGet;

	    public KeywordRightClickAction(string key)
	    {
	        _keywordToGet = key;
	    }

        public GameObject CurrentClickable
	    {
	        get { return null; }
	    }

        public void handleClick(string keyword, bool rightClick)
	    {
	        Debug.Log("Article Text Click " + keyword);
	        if (keyword == _keywordToGet & rightClick)
	        {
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
