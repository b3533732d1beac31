// Stands in for Cysharp UniTask's Cysharp.Threading.Tasks.UniTask: an awaitable whose waits are
// checked once a frame on the main thread (through the engine's SynchronizationContext).
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Cysharp.Threading.Tasks
{
    public readonly struct UniTask
    {
        readonly Task task;

        UniTask(Task task) { this.task = task; }

        public TaskAwaiter GetAwaiter() => (task ?? Task.CompletedTask).GetAwaiter();

        /// <summary>Completes in the first frame in which predicate returns true.</summary>
        public static UniTask WaitUntil(Func<bool> predicate)
        {
            var source = new TaskCompletionSource<bool>();
            EachFrame(predicate, () => source.TrySetResult(true), e => source.TrySetException(e));
            return new UniTask(source.Task);
        }

        /// <summary>Checks done in each coming frame on the main thread until it holds, then calls then.</summary>
        internal static void EachFrame(Func<bool> done, Action then, Action<Exception> fail = null)
        {
            var frames = SynchronizationContext.Current
                ?? throw new InvalidOperationException("UniTask waits need the main thread's frame loop (its SynchronizationContext)");
            SendOrPostCallback check = null;
            check = _ =>
            {
                bool ok;
                try { ok = done(); }
                catch (Exception e) when (fail != null) { fail(e); return; }
                if (ok) then(); else frames.Post(check, null);
            };
            frames.Post(check, null);
        }
    }
}
