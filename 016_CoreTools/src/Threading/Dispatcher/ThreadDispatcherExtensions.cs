using Core.Tools.Cancellation;

namespace Core.Tools.Threading.Dispatcher;

public static class ThreadDispatcherExtensions
{
    /// <summary>
    /// Queues action at normal priority; it is skipped if cancellationToken is cancelled before it
    /// starts. The same as ExecuteAsync(action, actionName, DispatcherPriority.Normal,
    /// cancellationToken), for callers that name the token cancellationToken.
    /// </summary>
    public static Task ExecuteAsync(this IThreadDispatcher dispatcher, Action action, string actionName,
        IPublicCancellationToken cancellationToken) =>
        dispatcher.ExecuteAsync(action, actionName, DispatcherPriority.Normal, cancellationToken);

    /// <summary>
    /// The asynchronous form of the overload above: the returned task completes when the action's
    /// task does.
    /// </summary>
    public static Task ExecuteAsync(this IThreadDispatcher dispatcher, Func<Task> action, string actionName,
        IPublicCancellationToken cancellationToken) =>
        dispatcher.ExecuteAsync(action, actionName, DispatcherPriority.Normal, cancellationToken);

    /// <summary>
    /// Queues action at normal priority, unnamed and not cancellable; the returned task completes
    /// when it has run.
    /// </summary>
    public static Task ExecuteAsync(this IThreadDispatcher dispatcher, Action action) =>
        dispatcher.ExecuteAsync(action, null);
}
