/*
 * Tutorial step that enables the object's Animator, plays the named state and advances without
 * waiting for the animation to end; StopAnimationAction disables the Animator again.
 */
using Scripts.Common.tutorial.actions;
using UnityEngine;

namespace Common.tutorial.actions
{
	public class AnimationAction : IAction
	{
	    private GameObject _go;
	    private string _animationName;
	    public AnimationAction(GameObject go, string animationName)
        {
            _go = go;
	        _animationName = animationName;
            
	    }

        public void Execute()
	    {
	        _go.GetComponent<Animator>().enabled = true;
            _go.GetComponent<Animator>().Play(_animationName);
            TutorialActions.NextActionHolder();
	    }

	    public GameObject CurrentClickable
	    {
	        get { return null; }
	    }
	}
}
