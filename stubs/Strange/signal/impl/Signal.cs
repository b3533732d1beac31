// Stands in for StrangeIoC: signals with no to three payload values.
using System;

namespace strange.extensions.signal.impl
{
	public class Signal : BaseSignal
	{
		public void AddListener(Action callback) => Add(callback, false);
		public void AddOnce(Action callback) => Add(callback, true);
		public void RemoveListener(Action callback) => Remove(callback);
		public void Dispatch() => Invoke(new object[0], d => ((Action)d)());
	}

	public class Signal<T> : BaseSignal
	{
		internal override Type[] types => new[] { typeof(T) };
		public void AddListener(Action<T> callback) => Add(callback, false);
		public void AddOnce(Action<T> callback) => Add(callback, true);
		public void RemoveListener(Action<T> callback) => Remove(callback);
		public void Dispatch(T a) => Invoke(new object[] { a }, d => ((Action<T>)d)(a));
	}

	public class Signal<T, U> : BaseSignal
	{
		internal override Type[] types => new[] { typeof(T), typeof(U) };
		public void AddListener(Action<T, U> callback) => Add(callback, false);
		public void AddOnce(Action<T, U> callback) => Add(callback, true);
		public void RemoveListener(Action<T, U> callback) => Remove(callback);
		public void Dispatch(T a, U b) => Invoke(new object[] { a, b }, d => ((Action<T, U>)d)(a, b));
	}

	public class Signal<T, U, V> : BaseSignal
	{
		internal override Type[] types => new[] { typeof(T), typeof(U), typeof(V) };
		public void AddListener(Action<T, U, V> callback) => Add(callback, false);
		public void AddOnce(Action<T, U, V> callback) => Add(callback, true);
		public void RemoveListener(Action<T, U, V> callback) => Remove(callback);
		public void Dispatch(T a, U b, V c) => Invoke(new object[] { a, b, c }, d => ((Action<T, U, V>)d)(a, b, c));
	}
}
