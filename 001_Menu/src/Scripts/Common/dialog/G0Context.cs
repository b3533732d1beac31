using Common.dialog;
using Common.dialog.command;
using Common.dialog.model;
using Common.dialog.signal;
using UnityEngine;

namespace Scripts.Common.dialog
{
	/// <summary>
	/// The story chapter's bindings, added to the dialog player's: the sequences of the chapter's
	/// dialog XML, played one after the other.
	/// </summary>
	public class G0Context : DialogContext
	{
		public G0Context(MonoBehaviour view) : base(view)
		{
		}

		protected override void mapBindings()
		{
			base.mapBindings();
			injectionBinder.Bind<IG0Model>().To<G0Model>().ToSingleton();
			commandBinder.Bind<G0StartSignal>().To<G0StartCommand>();
			commandBinder.Bind<G0RunDialogSignal>().To<G0RunDialogCommand>();
		}
	}
}
