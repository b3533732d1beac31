// The engine stand-in's frame loop (host API, not Unity's own): one Frame() call is one frame,
// in Unity's order: input and time, pending scene loads, WaitForFixedUpdate, Start, Update,
// coroutines, Invoke, posted async continuations, async scene loads, LateUpdate, canvas
// updates (TMP text), rect size checks, OnGUI, WaitForEndOfFrame, then end-of-frame Destroy.
// Not a renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandIn
{
	public static partial class Engine
	{
		enum Phase { Fixed, Update, EndOfFrame }
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly FrameContext context = new FrameContext();

		public static bool QuitRequested { get; private set; }

		static Engine() => Reset();

		/// <summary>A fresh world: every object dropped without messages, time 0, input and scenes cleared.</summary>
		public static void Reset()
		{
			InstallContext();
			foreach (var g in objects.Concat(assets)) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			objects.Clear(); assets.Clear(); pendingActivation.Clear(); toDestroy.Clear();
			coroutines.Clear(); invokes.Clear(); context.Clear();
			deferDepth = 0;
			QuitRequested = false;
			Time.ResetClock();
			InputState.Clear();
			Screen.ResetToDefaults();
			PlayerPrefs.Reload();
			Resources.ClearCache();
			Recorded.Clear();
			ResetScenes();
			EventSystem.currentSystem = null;
		}

		public static void Frame(float deltaTime = 1f / 60f)
		{
			InstallContext();
			if (Screen.ApplyPending()) foreach (var g in objects.ToArray()) if (g.transform.parentT == null) CheckRects(g.transform);
			InputState.Advance();
			Time.Advance(deltaTime);
			RunPendingLoads();
			// No FixedUpdate message is ever sent here, unlike Unity, which calls FixedUpdate on
			// enabled behaviours at its fixed timestep; only WaitForFixedUpdate coroutines resume
			// in this phase.
			ResumeCoroutines(Phase.Fixed);
			var list = Behaviours();
			foreach (var b in list) if (b.onEnabled && !b.started) { b.started = true; Send(b, "Start"); }
			foreach (var b in list) if (b.onEnabled && b.started) Send(b, "Update");
			ResumeCoroutines(Phase.Update);
			RunInvokes();
			context.Run();
			AdvanceSceneLoads();
			foreach (var b in Behaviours()) if (b.onEnabled && b.started) Send(b, "LateUpdate");
			Canvas.SendWillRenderCanvases();
			foreach (var g in objects.ToArray()) if (g.transform.parentT == null) CheckRects(g.transform);
			// OnGUI is sent once per frame here, unlike Unity, which calls it several times per
			// frame, once for each GUI event such as layout and repaint.
			foreach (var b in Behaviours()) if (b.onEnabled && b.started) Send(b, "OnGUI");
			ResumeCoroutines(Phase.EndOfFrame);
			foreach (var d in toDestroy.Where(d => d.at <= Time.time).ToArray())
			{
				toDestroy.Remove(d);
				DestroyNow(d.obj);
			}
		}

		/// <summary>Runs frames until Application.Quit() (or maxFrames); returns how many ran.</summary>
		public static int Run(float deltaTime = 1f / 60f, int maxFrames = int.MaxValue)
		{
			int n = 0;
			while (!QuitRequested && n < maxFrames) { Frame(deltaTime); n++; }
			return n;
		}

		public static void SetSafeArea(Rect area) => Screen.safe = area;

		internal static void Quit()
		{
			if (QuitRequested) return;
			QuitRequested = true;
			foreach (var m in AllObjects(typeof(MonoBehaviour), true).Cast<MonoBehaviour>().Where(m => !m.gameObject.isAsset).ToArray())
				Send(m, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		static Behaviour[] Behaviours() => objects.SelectMany(g => g.components).OfType<Behaviour>().ToArray();

		#region coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			if (owner.go == null || !owner.go.activeInHierarchy || owner.destroyed)
			{
				Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, root = routine };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var co in coroutines.Where(c => c.owner == (object)owner && which(c)).ToArray()) End(co);
		}
		static void End(Coroutine co) { co.done = true; coroutines.Remove(co); }

		// Runs a coroutine until its next yield and records what it waits for.
		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				var top = co.stack.Peek();
				bool moved = false;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); End(co); return; }
				if (co.done) return;
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { End(co); return; }
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.waitingFor = y;
				co.yieldFrame = Time.frameCount;
				if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
				return;
			}
		}
		static void ResumeCoroutines(Phase phase)
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done) continue;
				bool later = Time.frameCount > co.yieldFrame;
				bool ready;
				switch (co.waitingFor)
				{
					case WaitForEndOfFrame _: ready = phase == Phase.EndOfFrame; break;
					case WaitForFixedUpdate _: ready = phase == Phase.Fixed && later; break;
					case WaitForSeconds _: ready = phase == Phase.Update && later && Time.time >= co.resumeAt; break;
					case Coroutine other: ready = phase == Phase.Update && other.done; break;
					case AsyncOperation op: ready = phase == Phase.Update && op.isDone; break;
					default: ready = phase == Phase.Update && later; break;
				}
				if (ready) Step(co);
			}
		}
		#endregion

		#region invoke
		internal static void AddInvoke(MonoBehaviour target, string method, float time) => invokes.Add((target, method, Time.time + time));
		internal static void CancelInvoke(MonoBehaviour target) => invokes.RemoveAll(i => i.target == (object)target);
		static void RunInvokes()
		{
			foreach (var i in invokes.Where(i => i.at <= Time.time).ToArray())
			{
				if (!invokes.Remove(i) || i.target.destroyed) continue;
				if (!Send(i.target, i.method)) Debug.LogError($"Trying to Invoke method: {i.target.GetType().Name}.{i.method} couldn't be called.");
			}
		}
		#endregion

		#region synchronization context
		static void InstallContext()
		{
			if (SynchronizationContext.Current != context) SynchronizationContext.SetSynchronizationContext(context);
		}

		/// <summary>Runs callbacks posted from async code during the next Frame(), on the engine's thread.</summary>
		sealed class FrameContext : SynchronizationContext
		{
			readonly Queue<(SendOrPostCallback cb, object state)> queue = new Queue<(SendOrPostCallback, object)>();
			public override void Post(SendOrPostCallback d, object state) { lock (queue) queue.Enqueue((d, state)); }
			public override void Send(SendOrPostCallback d, object state)
			{
				if (Current == this) { d(state); return; }
				using (var done = new ManualResetEventSlim())
				{
					Post(s => { try { d(s); } finally { done.Set(); } }, state);
					done.Wait();
				}
			}
			public override SynchronizationContext CreateCopy() => this;
			internal void Clear() { lock (queue) queue.Clear(); }
			internal void Run()
			{
				(SendOrPostCallback cb, object state)[] items;
				lock (queue) { items = queue.ToArray(); queue.Clear(); }
				foreach (var i in items) Guard(() => i.cb(i.state));
			}
		}
		#endregion
	}
}
