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
            var frames = SynchronizationContext.Current
                ?? throw new InvalidOperationException("UniTask waits need the main thread's frame loop (its SynchronizationContext)");
            SendOrPostCallback check = null;
            check = _ =>
            {
                bool ok;
                try { ok = predicate(); }
                catch (Exception e) { source.TrySetException(e); return; }
                if (ok) source.TrySetResult(true); else frames.Post(check, null);
            };
            frames.Post(check, null);
            return new UniTask(source.Task);
        }
    }
}
