/*
 * Tutorial step that sets the shared combo bar's slider value and advances immediately. ActionList
 * parses the value with invariant culture.
 */
using UnityEngine;

namespace Common.tutorial.actions
{
	public class SetComboBarAction : IAction
	{
	    public float _value;
	    public SetComboBarAction(float value)
	    {
	        _value = value;
	    }
	    public GameObject CurrentClickable
	    {
	        get { return null; }
	    }

	    public void Execute()
	    {
	        TutorialActions.ComboBar.Value = _value;
		    TutorialActions.NextActionHolder();
	    }

	}
}
