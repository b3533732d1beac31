// Stands in for StrangeIoC: the listener list shared by every signal.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
	/// <summary>
	/// Listeners run in the order they were added. A listener added during a dispatch first runs
	/// at the next one; one removed during a dispatch is not called afterwards in it. A delegate
	/// equal to one already listening is not added twice.
	/// </summary>
	public class BaseSignal
	{
		class Listener { public Delegate callback; public Action<object[]> raw; public bool once; }

		readonly List<Listener> listeners = new List<Listener>();

		/// <summary>The declared type arguments, in payload order.</summary>
		internal virtual Type[] types => Type.EmptyTypes;

		protected void Add(Delegate callback, bool once)
		{
			if (callback != null && !listeners.Exists(l => Equals(l.callback, callback)))
				listeners.Add(new Listener { callback = callback, once = once });
		}

		protected void Remove(Delegate callback) => listeners.RemoveAll(l => Equals(l.callback, callback));

		/// <summary>Removes the listeners added through AddListener/AddOnce (commands stay bound).</summary>
		public void RemoveAllListeners() => listeners.RemoveAll(l => l.callback != null);

		/// <summary>A listener taking the payload as objects (the command binder's).</summary>
		internal void AddRaw(Action<object[]> raw) => listeners.Add(new Listener { raw = raw });

		protected void Invoke(object[] payload, Action<Delegate> call)
		{
			foreach (var l in listeners.ToArray())
			{
				if (!listeners.Contains(l)) continue;
				if (l.once) listeners.Remove(l);
				if (l.raw != null) l.raw(payload); else call(l.callback);
			}
		}
	}
}
