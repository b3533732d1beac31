/*
 * Final tutorial step: it dispatches the shared EndTutorial signal and does not call
 * NextActionHolder.
 */
using UnityEngine;

namespace Common.tutorial.actions
{
	public class EndTutorialAction : IAction
	{
        public GameObject CurrentClickable
        {
            get { return null; }
        }

        public void Execute()
	    {
	        TutorialActions.EndTutorial.Dispatch();
	    }
	}
}
