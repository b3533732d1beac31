// Stands in for StrangeIoC: the signal-to-command binder's interface and its fluent binding.
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using strange.framework.api;

namespace strange.extensions.command.api
{
	public interface ICommandBinder
	{
		/// <summary>Binding the same signal again returns its binding. The signal becomes injectable.</summary>
		ICommandBinding Bind<T>() where T : BaseSignal;
	}

	public interface ICommandBinding : IBinding
	{
		/// <summary>Adds a command; a dispatch runs every command in the order they were added.</summary>
		ICommandBinding To<T>() where T : Command;
		/// <summary>The binding goes away after its first dispatch.</summary>
		ICommandBinding Once();
		/// <summary>Finished commands are restored and reused.</summary>
		ICommandBinding Pooled();
	}
}
