using Common.dialog.command;
using Common.dialog.signal;
using Common.dialog.view;
using strange.extensions.context.impl;
using UnityEngine;

namespace Common.dialog
{
	/// <summary>
	/// Bindings of the dialog player, shared by the story and the games' contexts, which add their
	/// own to them.
	/// </summary>
	public class DialogContext : MVCSContext
	{
		public DialogContext(MonoBehaviour view) : base(view)
		{
		}

		protected override void mapBindings()
		{
			injectionBinder.Bind<DisplayDialogSignal>().ToSingleton();
			injectionBinder.Bind<DialogEndedSignal>().ToSingleton();
			injectionBinder.Bind<SetDialogSignal>().ToSingleton();
			commandBinder.Bind<ControlDialogSignal>().To<ControlDialogCommand>();
			mediationBinder.Bind<DialogView>().To<DialogMediator>();
		}
	}
}
