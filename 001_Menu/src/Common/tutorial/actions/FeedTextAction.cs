/*
 * Tutorial step that writes its text into a legacy UI Text, a TextMeshProUGUI, or both, whichever
 * the object has, then advances. Both lookups happen once in the constructor, and an error is
 * logged only when neither component is found.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Common.model.xml;

namespace Common.tutorial.actions
{
	public class FeedTextAction : IAction
	{
	    private string _text;

        Text _txt;

        TextMeshProUGUI _TMPtxt;

	    public GameObject CurrentClickable
	    {
	        get { return null; }
	    }

        public FeedTextAction(GameObject go,string text)
        {
	        _txt = go.GetComponent< Text >();
            _TMPtxt = go.GetComponent< TextMeshProUGUI >();
	        _text = text;
            if(_txt == null && _TMPtxt == null)
	        {
	            Debug.LogError("Could not find Text Component in GameObject " + go.name);
	        }
	    }

        public void Execute()
        {
	        if (_txt != null)
	        { 
	            _txt.text = _text;
            }
	        if (_TMPtxt != null)
	        {
	            _TMPtxt.text = _text;
	        }

            TutorialActions.NextActionHolder();
        }

    }
}
