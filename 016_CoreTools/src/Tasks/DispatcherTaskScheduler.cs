using Core.Tools.Threading.Dispatcher;

namespace Core.Tools.Tasks;

/// <summary>
/// Runs tasks through a thread dispatcher, found when a task is queued (the dispatchers are set
/// after the container is built). Without a dispatcher, tasks run on the thread pool.
/// </summary>
public sealed class DispatcherTaskScheduler : TaskScheduler
{
    private readonly Func<IThreadDispatcher> _dispatcherProvider;
    private readonly string _name;

    public DispatcherTaskScheduler(Func<IThreadDispatcher> dispatcherProvider, string name)
    {
        _dispatcherProvider = dispatcherProvider;
        _name = name;
    }

    protected override void QueueTask(Task task)
    {
        var dispatcher = _dispatcherProvider();
        if (dispatcher == null)
        {
            global::System.Threading.ThreadPool.UnsafeQueueUserWorkItem(_ => TryExecuteTask(task), null);
            return;
        }

        dispatcher.ExecuteAsync(() => TryExecuteTask(task), _name);
    }

    protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) => false;

    protected override IEnumerable<Task> GetScheduledTasks() => [];
}
