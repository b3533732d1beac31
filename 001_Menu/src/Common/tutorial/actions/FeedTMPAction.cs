/*
 * Tutorial step that writes its text into the object's TextMeshProUGUI, found once at
 * construction, then advances. If the component is missing, the error is only logged and _tmp
 * stays null.
 */
using TMPro;
using UnityEngine;

namespace Common.tutorial.actions
{
	public class FeedTMPAction : IAction
	{
	    private string _text;
	    
        TextMeshProUGUI _tmp;

	    public GameObject CurrentClickable
	    {
	        get { return null; }
	    }

	    public FeedTMPAction(GameObject go,string text)
        {
	        _tmp = go.GetComponent< TextMeshProUGUI >();
	        _text = text;
            if(_tmp == null)
	        {
	            Debug.LogError("could not find TExtMeshPro component in GameObject " + go.name);
	        }
	    }

        public void Execute()
        {
            _tmp.text = _text;
            TutorialActions.NextActionHolder();
        }
    }
}
