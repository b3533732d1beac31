// Stands in for StrangeIoC: the command base class.
using System;
using strange.extensions.injector.api;

namespace strange.extensions.command.impl
{
	/// <summary>
	/// Run by the command binder: injected, Execute() called, then finished unless it called
	/// Retain(); a retained command finishes at Release() or Fail(). Releasing an unbound or an
	/// already finished command does nothing.
	/// </summary>
	public class Command
	{
		internal Action<Command> finish;

		[Inject]
		public IInjectionBinder injectionBinder { get; set; }

		public bool retain { get; private set; }

		public virtual void Execute() { }

		public virtual void Retain() { retain = true; }

		public virtual void Release()
		{
			retain = false;
			var f = finish;
			finish = null;
			f?.Invoke(this);
		}

		/// <summary>Ends the command as Release() does (commands of a signal run side by side).</summary>
		public virtual void Fail() => Release();

		/// <summary>Called on a pooled command before it goes back to the pool.</summary>
		public virtual void Restore()
		{
			retain = false;
		}
	}
}
