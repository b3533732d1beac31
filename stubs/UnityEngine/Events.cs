// Stands in for Unity's UnityEvent and UnityEvent<T>: runtime listeners only (the stand-in has
// no inspector-wired persistent listeners). As in Unity, a listener's exception goes to the caller.
// Not a renderer.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal abstract void Clear();
		public void RemoveAllListeners() => Clear();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveListener(UnityAction call) => calls.Remove(call);
		public void Invoke() { foreach (var c in calls.ToArray()) c(); }
		internal override void Clear() => calls.Clear();
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
		public void Invoke(T0 arg0) { foreach (var c in calls.ToArray()) c(arg0); }
		internal override void Clear() => calls.Clear();
	}
}
