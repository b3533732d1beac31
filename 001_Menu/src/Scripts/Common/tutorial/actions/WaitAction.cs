/*
 * A tutorial step with nothing to click that, once its seconds pass on DelayAnimation, moves the
 * tutorial to its next action.
 */
using Common.tutorial.actions;
using UnityEngine;

namespace Scripts.Common.tutorial.actions
{
	/// <summary>
	/// Waits its seconds, then moves on.
	/// </summary>
	public class WaitAction : IAction
	{
		private float _seconds;

		public WaitAction(float seconds)
		{
			_seconds = seconds;
		}

		public GameObject CurrentClickable
		{
			get { return null; }
		}

		public void Execute()
		{
			DelayAnimation.Instance.Wait(() => TutorialActions.NextActionHolder(), _seconds);
		}
	}
}
