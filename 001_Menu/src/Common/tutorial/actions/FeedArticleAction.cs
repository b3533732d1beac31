/*
 * Tutorial step that puts its text into the TutorialArticleContent of a given object, then
 * advances. The component is looked up once in the constructor; if it is missing, the error is
 * only logged and content stays null.
 */
using UnityEngine;
using Common.model.xml;

namespace Common.tutorial.actions
{
	public class FeedArticleAction : IAction
	{
	    private string _text;
        public GameObject CurrentClickable
	    {
	        get { return null; }
	    }

        private TutorialArticleContent content;

	    public FeedArticleAction(GameObject go,string text)
        {
            content = go.GetComponent<TutorialArticleContent>();
            _text = text;
	        if (content == null)
	        {
	            Debug.LogError("could not find TutorialArticleContent component in GameObject " + go.name);
	        }
	    }

	    public void Execute()
	    {
            content.Text = _text;
            TutorialActions.NextActionHolder();
        }
	}
}
