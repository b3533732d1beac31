/*
 * Tutorial step whose Execute does nothing and never advances; it only exposes the object to be
 * clicked through CurrentClickable.
 */
using UnityEngine;

namespace Common.tutorial.actions
{
	public class ClickAction : IAction
	{
	    private GameObject _currentClickable;
	    
        public ClickAction(GameObject go)
        {
            _currentClickable = go;
        }

	    public GameObject CurrentClickable
	    {
	        get { return _currentClickable; }
	    }

        public void Execute()
	    {

        }
	}
}
