// Stands in for Unity's coroutine and asynchronous-operation types (YieldInstruction, Coroutine,
// WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate, WaitUntil, AsyncOperation). The frame
// loop of UnityStandIn.Engine resumes them. Not a renderer.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal int yieldFrame;
		internal float resumeAt;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => !predicate();
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => predicate();
	}
	/// <summary>Waits in unscaled time (the frames' own delta times, not the wall clock).</summary>
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float until;
		public WaitForSecondsRealtime(float time) { until = Time.unscaledTime + time; }
		public override bool keepWaiting => Time.unscaledTime < until;
	}

	/// <summary>
	/// An operation that finishes over frames. Subclasses report isDone/progress; Complete() marks
	/// it done and raises completed. A coroutine that yields one resumes once isDone is true.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		bool finished;
		Action<AsyncOperation> onCompleted;
		internal float progressValue;
		public virtual bool isDone => finished;
		public virtual float progress => finished ? 1f : progressValue;
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }
		public event Action<AsyncOperation> completed
		{
			add { if (isDone) value(this); else onCompleted += value; }
			remove => onCompleted -= value;
		}
		protected void Complete()
		{
			if (finished) return;
			finished = true;
			var c = onCompleted; onCompleted = null;
			c?.Invoke(this);
		}
		internal void Finish() => Complete();
	}
}
