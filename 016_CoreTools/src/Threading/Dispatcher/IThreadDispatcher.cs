using Core.Tools.Cancellation;

namespace Core.Tools.Threading.Dispatcher;

/// <summary>
/// Runs work on one thread. ExecuteAsync always queues; TryExecuteSyncOrSchedule runs at once when
/// already on that thread. Work whose token is cancelled before it starts is skipped and its task
/// is cancelled.
/// </summary>
public interface IThreadDispatcher
{
    Task ExecuteAsync(Action action, string actionName, DispatcherPriority priority = DispatcherPriority.Normal,
        IPublicCancellationToken cancellation = null);

    Task ExecuteAsync(Func<Task> action, string actionName, DispatcherPriority priority = DispatcherPriority.Normal,
        IPublicCancellationToken cancellation = null);

    Task ExecuteAsync(Action action, string actionName, DispatcherPriority priority, CancellationToken cancellationToken);

    /// <summary>
    /// Runs the function on the dispatcher's thread and gives back its result.
    /// </summary>
    async Task<T> ExecuteAsync<T>(Func<T> function, string actionName, DispatcherPriority priority = DispatcherPriority.Normal,
        IPublicCancellationToken cancellation = null)
    {
        T result = default;
        await ExecuteAsync(() => { result = function(); }, actionName, priority, cancellation);
        return result;
    }

    Task TryExecuteSyncOrSchedule(Action action, string actionName = null, DispatcherPriority priority = DispatcherPriority.Normal,
        IPublicCancellationToken cancellationToken = null);

    Task TryExecuteSyncOrSchedule(Action action, string actionName, IPublicCancellationToken cancellationToken);

    Task TryExecuteSyncOrSchedule(Action action, string actionName, DispatcherPriority priority, CancellationToken cancellationToken);

    Task TryExecuteSyncOrSchedule(Action action, string actionName, CancellationToken cancellationToken);
}
