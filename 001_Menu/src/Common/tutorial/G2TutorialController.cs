using Common.tutorial.xml;

namespace Common.tutorial
{
	public class G2TutorialController : TutorialController
	{
		/// <summary>
		/// The running G2 tutorial's list, null when none runs.
		/// </summary>
		public static ActionList actions;

		protected override ActionList Actions
		{
			get { return actions; }
			set { actions = value; }
		}
	}
}
