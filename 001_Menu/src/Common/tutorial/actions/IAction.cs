using UnityEngine;

namespace Common.tutorial.actions
{
	/// <summary>
	/// One step of a tutorial. CurrentClickable is the element the player must click for the step
	/// to end, or null when the step ends by itself.
	/// </summary>
	public interface IAction
	{
		void Execute();

		GameObject CurrentClickable { get; }
	}
}
