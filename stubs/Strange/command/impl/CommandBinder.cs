// Stands in for StrangeIoC: binds signals to the commands that run when they are dispatched.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.impl
{
	public class CommandBinder : ICommandBinder
	{
		readonly InjectionBinder injector;
		readonly Dictionary<Type, CommandBinding> bindings = new Dictionary<Type, CommandBinding>();
		readonly HashSet<BaseSignal> wired = new HashSet<BaseSignal>();

		/// <summary>
		/// Each signal the injector (or a payload binder under it) hands out is hooked once, so the
		/// instance that listeners get is the one that runs the commands (Bind hands the bound
		/// signal out at once, so a cross-context signal is hooked before another context gets it).
		/// </summary>
		public CommandBinder(InjectionBinder injector)
		{
			this.injector = injector;
			injector.served += o => { if (o is BaseSignal s && wired.Add(s)) s.AddRaw(payload => Run(s, payload)); };
		}

		public ICommandBinding Bind<T>() where T : BaseSignal
		{
			if (bindings.TryGetValue(typeof(T), out var b)) return b;
			if (injector.Find(typeof(T), null) == null) injector.Bind<T>().ToSingleton();
			bindings[typeof(T)] = b = new CommandBinding(typeof(T));
			injector.GetInstance<T>();
			return b;
		}

		/// <summary>
		/// Runs each bound command: taken from the pool or created, injected with the payload bound
		/// by the signal's declared type arguments, executed, and finished unless retained.
		/// </summary>
		void Run(BaseSignal signal, object[] payload)
		{
			if (!bindings.TryGetValue(signal.GetType(), out var b)) return;
			if (b.once) bindings.Remove(signal.GetType());
			var values = new InjectionBinder(injector);
			var types = signal.types;
			for (int i = 0; i < types.Length; i++) values.Bind(types[i]).ToValue(payload[i]);
			foreach (var type in b.values.ToArray())
			{
				var pool = b.Pool(type);
				var command = b.pooled && pool.Count > 0 ? pool.Pop() : (Command)Activator.CreateInstance(type);
				values.Inject(command);
				command.finish = c => { if (b.pooled) { c.Restore(); pool.Push(c); } };
				command.Execute();
				if (!command.retain) command.Release();
			}
		}
	}
}
