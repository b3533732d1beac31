/*
 * Tutorial step that disables the object's Animator, stopping its updates, then advances; it is
 * the counterpart of AnimationAction.
 */
using UnityEngine;

namespace Common.tutorial.actions
{
	public class StopAnimationAction : IAction
	{

	    private GameObject _go;

	    public StopAnimationAction( GameObject go)
	    {

	        _go = go;
	    }

	    public void Execute()
	    {
	        _go.GetComponent<Animator>().enabled = false;
            TutorialActions.NextActionHolder();
	    }

	    public GameObject CurrentClickable
	    {
	        get { return null; }
	    }
	}
}
