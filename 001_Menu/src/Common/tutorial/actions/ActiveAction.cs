/*
 * Tutorial step that sets a GameObject active or inactive and then advances at once; it also
 * exposes that object as the current clickable.
 */
using Common.tutorial;
using UnityEngine;

namespace Common.tutorial.actions
{
	public class ActiveAction : IAction
	{
	    public bool _value;
	    public GameObject _go;
		public ActiveAction (GameObject go, bool value)
		{
		    _go = go;
		    _value = value;

		}

	    public GameObject CurrentClickable
	    {
	        get { return _go; }
	    }

        public void Execute()
        {
            _go.SetActive(_value);
		    TutorialActions.NextActionHolder();
        }

    }
}
