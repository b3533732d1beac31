// Stands in for StrangeIoC: the commands bound to one signal.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;

namespace strange.extensions.command.impl
{
	public class CommandBinding : ICommandBinding
	{
		internal bool once, pooled;
		readonly Dictionary<Type, Stack<Command>> pool = new Dictionary<Type, Stack<Command>>();

		internal CommandBinding(Type key) { this.key = key; }

		public Type key { get; }
		public List<Type> values { get; } = new List<Type>();

		public ICommandBinding To<T>() where T : Command { values.Add(typeof(T)); return this; }
		public ICommandBinding Once() { once = true; return this; }
		public ICommandBinding Pooled() { pooled = true; return this; }

		internal Stack<Command> Pool(Type type) => pool.TryGetValue(type, out var s) ? s : pool[type] = new Stack<Command>();
	}
}
