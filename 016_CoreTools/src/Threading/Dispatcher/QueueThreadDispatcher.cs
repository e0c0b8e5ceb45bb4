/*
 * Every public entry point turns its action into a Func<Task> and hands it to Enqueue. Enqueue
 * stores a work item in a sorted queue under _sync and pulses the dispatcher's thread. Run, on
 * that thread, takes the first key and runs the item outside the lock; the item's
 * TaskCompletionSource provides the task callers get back. An await inside dispatched work resumes
 * through DispatcherSynchronizationContext, which enqueues the rest as a new item. Dispose only
 * sets a flag and wakes the thread, which then cancels whatever is still queued and exits.
 */
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Monitoring;

namespace Core.Tools.Threading.Dispatcher;

/// <summary>
/// A dispatcher with its own thread that runs queued work by priority, then in queue order.
/// Created for ThreadKind.Main or ThreadKind.UI, it registers its thread with ThreadAssert.
/// An exception of queued work is logged and fails the work's task; the thread goes on.
/// It counts its queue and busy time in <see cref="Measurements"/>.
/// </summary>
public sealed class QueueThreadDispatcher : IMainThreadDispatcher, IUIThreadDispatcher, IMeasuredDispatcher, IDisposable
{
    private static readonly ILogger Logger = LoggerFactory.GetClassLogger("QueueThreadDispatcher");

    /// <summary>
    /// Keys are (negated priority, arrival number), so the smallest key is the next item to run and
    /// equal priorities keep their arrival order.
    /// </summary>
    private readonly SortedDictionary<(int Priority, long Sequence), WorkItem> _queue = new();
    private readonly object _sync = new();
    private readonly Thread _thread;
    /// <summary>
    /// Incremented only under _sync. It makes every key unique, so Add never meets a duplicate key.
    /// </summary>
    private long _sequence;
    private bool _isDisposed;

    public QueueThreadDispatcher(string name, ThreadKind threadKind)
    {
        Measurements = new DispatcherMeasurements(name);
        _thread = new Thread(Run) { IsBackground = true, Name = name };
        _thread.Start();
        // Only the Main and UI kinds register with ThreadAssert; any other kind just runs the
        // queue.
        if (threadKind == ThreadKind.Main)
        {
            ThreadAssert.RegisterMainThread(_thread.ManagedThreadId);
        }
        else if (threadKind == ThreadKind.UI)
        {
            ThreadAssert.RegisterUIThread(_thread.ManagedThreadId);
        }
    }

    public DispatcherMeasurements Measurements { get; }

    /// <summary>
    /// True on this dispatcher's own thread, whatever ThreadKind it was created with.
    /// </summary>
    public bool IsMainThread => IsDispatcherThread;

    private bool IsDispatcherThread => Environment.CurrentManagedThreadId == _thread.ManagedThreadId;

    public Task ExecuteAsync(Action action, string actionName, DispatcherPriority priority = DispatcherPriority.Normal,
        IPublicCancellationToken cancellation = null)
    {
        // A null cancellation becomes CancellationToken.None. The token is checked only just
        // before the item runs, not while the item waits in the queue.
        return Enqueue(ToAsync(action), actionName, priority, cancellation?.SystemThreadingToken ?? CancellationToken.None);
    }

    public Task ExecuteAsync(Func<Task> action, string actionName, DispatcherPriority priority = DispatcherPriority.Normal,
        IPublicCancellationToken cancellation = null)
    {
        return Enqueue(action, actionName, priority, cancellation?.SystemThreadingToken ?? CancellationToken.None);
    }

    public Task ExecuteAsync(Action action, string actionName, DispatcherPriority priority, CancellationToken cancellationToken)
    {
        return Enqueue(ToAsync(action), actionName, priority, cancellationToken);
    }

    public Task TryExecuteSyncOrSchedule(Action action, string actionName = null, DispatcherPriority priority = DispatcherPriority.Normal,
        IPublicCancellationToken cancellationToken = null)
    {
        return TryExecuteSyncOrSchedule(action, actionName, priority, cancellationToken?.SystemThreadingToken ?? CancellationToken.None);
    }

    public Task TryExecuteSyncOrSchedule(Action action, string actionName, IPublicCancellationToken cancellationToken)
    {
        return TryExecuteSyncOrSchedule(action, actionName, DispatcherPriority.Normal, cancellationToken);
    }

    public Task TryExecuteSyncOrSchedule(Action action, string actionName, CancellationToken cancellationToken)
    {
        return TryExecuteSyncOrSchedule(action, actionName, DispatcherPriority.Normal, cancellationToken);
    }

    public Task TryExecuteSyncOrSchedule(Action action, string actionName, DispatcherPriority priority, CancellationToken cancellationToken)
    {
        // From any other thread this is an ordinary enqueue.
        if (!IsDispatcherThread)
        {
            return Enqueue(ToAsync(action), actionName, priority, cancellationToken);
        }

        if (cancellationToken.IsCancellationRequested)
        {
            return Task.FromCanceled(cancellationToken);
        }

        // On the dispatcher thread the action runs at once, ahead of queued work and regardless of
        // priority. Its exception is logged and returned as a faulted task, not thrown.
        try
        {
            action();
            return Task.CompletedTask;
        }
        catch (Exception exception)
        {
            Logger.Error(exception, $"Dispatched action failed: {actionName}");
            return Task.FromException(exception);
        }
    }

    public Task TryExecuteAsyncOrSchedule(Action action, string actionName, IPublicCancellationToken cancellationToken)
    {
        // Behaves exactly like TryExecuteSyncOrSchedule at Normal priority.
        return TryExecuteSyncOrSchedule(action, actionName, DispatcherPriority.Normal, cancellationToken);
    }

    public Task RunAsyncOnMainThread(Action action)
    {
        return ExecuteAsync(action, nameof(RunAsyncOnMainThread));
    }

    public void Dispose()
    {
        // Does not wait for the thread. Work already running finishes, and then Run cancels
        // whatever is still queued and returns.
        lock (_sync)
        {
            _isDisposed = true;
            Monitor.PulseAll(_sync);
        }
    }

    private static Func<Task> ToAsync(Action action) => () =>
    {
        action();
        return Task.CompletedTask;
    };

    private Task Enqueue(Func<Task> action, string actionName, DispatcherPriority priority, CancellationToken cancellationToken)
    {
        var item = new WorkItem(action, actionName, priority, cancellationToken);
        lock (_sync)
        {
            // After Dispose, new work is never queued and its task is canceled at once.
            if (_isDisposed)
            {
                item.Completion.TrySetCanceled();
                return item.Completion.Task;
            }

            // Higher priority first: the key sorts ascending, so the priority is negated.
            _queue.Add((-(int)priority, _sequence++), item);
            // For example, A and C at a priority valued 5 and B at 9, enqueued in that order, get
            // the keys (-5,0), (-9,1) and (-5,2), so they run B, A, C. Each OnQueued is matched by
            // exactly one OnDequeued, either in Run or on disposal.
            Measurements.OnQueued(priority);
            Monitor.Pulse(_sync);
        }

        return item.Completion.Task;
    }

    private void Run()
    {
        // Set before the loop starts, so awaits inside every item resume on this thread through
        // the queue.
        SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(this));
        while (true)
        {
            WorkItem item;
            lock (_sync)
            {
                while (_queue.Count == 0 && !_isDisposed)
                {
                    Monitor.Wait(_sync);
                }

                // Disposal takes precedence over pending work: queued items are canceled, not run.
                if (_isDisposed)
                {
                    foreach (var pending in _queue.Values)
                    {
                        Measurements.OnDequeued(pending.Priority);
                        pending.Completion.TrySetCanceled();
                    }

                    _queue.Clear();
                    return;
                }

                var first = _queue.First();
                _queue.Remove(first.Key);
                item = first.Value;
                Measurements.OnDequeued(item.Priority);
            }

            // Only the synchronous part of an item is timed. Code after an await runs as a
            // separate SynchronizationContext.Post item.
            using (Measurements.MeasureWork(item.Name))
            {
                item.Run();
            }
        }
    }

    private sealed class WorkItem
    {
        private readonly Func<Task> _action;
        private readonly string _name;
        private readonly CancellationToken _cancellationToken;

        public WorkItem(Func<Task> action, string name, DispatcherPriority priority, CancellationToken cancellationToken)
        {
            _action = action;
            _name = name;
            Priority = priority;
            _cancellationToken = cancellationToken;
        }

        public string Name => _name;

        public DispatcherPriority Priority { get; }

        /// <summary>
        /// Continuations of the caller's awaits run asynchronously, so settling the task never runs
        /// caller code inline on the dispatcher thread.
        /// </summary>
        public TaskCompletionSource<object> Completion { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);

        public void Run()
        {
            // A token canceled while the item waited makes the item canceled here without running
            // it.
            if (_cancellationToken.IsCancellationRequested)
            {
                Completion.TrySetCanceled(_cancellationToken);
                return;
            }

            try
            {
                var task = _action();
                // A synchronous or already finished action is settled at once. Otherwise, settling
                // waits for its task on the thread pool while the dispatcher moves on to the next
                // item.
                if (task.IsCompleted)
                {
                    Complete(task);
                }
                else
                {
                    task.ContinueWith(Complete, TaskScheduler.Default);
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception, $"Dispatched action failed: {_name}");
                Completion.TrySetException(exception);
            }
        }

        private void Complete(Task task)
        {
            if (task.IsFaulted)
            {
                Logger.Error(task.Exception.GetBaseException(), $"Dispatched action failed: {_name}");
                // All inner exceptions are passed on, though only the base exception is logged.
                Completion.TrySetException(task.Exception.InnerExceptions);
            }
            else if (task.IsCanceled)
            {
                // The task's own token is not carried over, so awaiters see a plain cancellation.
                Completion.TrySetCanceled();
            }
            else
            {
                Completion.TrySetResult(null);
            }
        }
    }

    /// <summary>
    /// Lets an await inside dispatched work continue on the dispatcher's thread.
    /// </summary>
    private sealed class DispatcherSynchronizationContext : SynchronizationContext
    {
        private readonly QueueThreadDispatcher _dispatcher;

        public DispatcherSynchronizationContext(QueueThreadDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            // Post never blocks. After Dispose the callback is dropped, because Enqueue returns a
            // canceled task that nothing observes.
            _dispatcher.Enqueue(() =>
            {
                d(state);
                return Task.CompletedTask;
            }, "SynchronizationContext.Post", DispatcherPriority.Normal, CancellationToken.None);
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            // Running inline on the dispatcher thread avoids waiting on a queue that only this
            // thread drains.
            if (_dispatcher.IsDispatcherThread)
            {
                d(state);
                return;
            }

            // Other threads block until the callback has run, queued at Send priority. Wait
            // rethrows a failure or cancellation inside an AggregateException.
            _dispatcher.Enqueue(() =>
            {
                d(state);
                return Task.CompletedTask;
            }, "SynchronizationContext.Send", DispatcherPriority.Send, CancellationToken.None).Wait();
        }

        public override SynchronizationContext CreateCopy() => this;
    }
}
