using Common.tutorial.xml;

namespace Common.tutorial
{
	public class G1TutorialController : TutorialController
	{
		/// <summary>
		/// The running G1 tutorial's list, null when none runs.
		/// </summary>
		public static ActionList actions;

		protected override ActionList Actions
		{
			get { return actions; }
			set { actions = value; }
		}
	}
}
