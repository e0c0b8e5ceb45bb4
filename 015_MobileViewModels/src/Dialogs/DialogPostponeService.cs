/*
 * Thread-safe counter of open postponements that exposes a task which is complete whenever the
 * count is zero. The first PostponeDialogs swaps in a fresh incomplete task, and the last disposal
 * completes it. For example, two postponements take the count from 0 to 1 to 2. Disposing the
 * first brings it to 1 and the task stays pending; disposing the second brings it to 0 and
 * completes the task.
 */
using System.Threading;
using System.Threading.Tasks;
using Core.Container;

namespace Mobile.ViewModels.Dialogs
{
    /// <summary>
    /// Counts the postponements held (as the EULA dialog holds one while it shows); PostponeFinished
    /// completes once none is held.
    /// </summary>
    [Export(typeof(IDialogPostponeService), InstanceKind.SingleInstance)]
    public sealed class DialogPostponeService : IDialogPostponeService
    {
        private readonly object _gate = new();
        private int _count;
        private TaskCompletionSource _finished = new();

        public DialogPostponeService()
        {
            // The starting source is completed, so PostponeFinished with no postponement held
            // returns a finished task.
            _finished.SetResult();
        }

        public IDisposable PostponeDialogs()
        {
            lock (_gate)
            {
                // Only the 0 to 1 step replaces the source, so nested postponements share one
                // pending task.
                if (_count++ == 0)
                    _finished = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            }

            return new Postponement(this);
        }

        public Task PostponeFinished()
        {
            lock (_gate)
                return _finished.Task;
        }

        private void End()
        {
            // The source is captured under the lock and completed outside it, so continuations
            // never run while _gate is held.
            TaskCompletionSource finished = null;
            lock (_gate)
            {
                if (--_count == 0)
                    finished = _finished;
            }

            // TrySetResult is used, and RunContinuationsAsynchronously keeps awaiting code from
            // running inline inside End.
            finished?.TrySetResult();
        }

        private sealed class Postponement(DialogPostponeService owner) : IDisposable
        {
            private int _disposed;

            public void Dispose()
            {
                // Interlocked.Exchange ends each postponement once, so a second Dispose cannot
                // lower the count twice.
                if (Interlocked.Exchange(ref _disposed, 1) == 0)
                    owner.End();
            }
        }
    }
}
