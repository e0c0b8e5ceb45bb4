/*
 * Starts work on a chosen scheduler with DenyChildAttach, or on the thread pool through Task.Run.
 * Overloads without a token pass CancellationToken.None.
 */
using Core.Container;

namespace Core.Tools.Tasks;

[Export(typeof(ITaskFactory), InstanceKind.Singleton)]
public class DefaultTaskFactory : ITaskFactory
{
    public Task StartNew(Action action, TaskScheduler scheduler) => StartNew(action, CancellationToken.None, scheduler);

    /// <summary>
    /// If the token is already canceled when the task is scheduled, the task is canceled without
    /// running the action.
    /// </summary>
    public Task StartNew(Action action, CancellationToken cancellationToken, TaskScheduler scheduler) =>
        Task.Factory.StartNew(action, cancellationToken, TaskCreationOptions.DenyChildAttach, scheduler);

    public Task<T> StartNew<T>(Func<T> function, TaskScheduler scheduler) => StartNew(function, CancellationToken.None, scheduler);

    public Task<T> StartNew<T>(Func<T> function, CancellationToken cancellationToken, TaskScheduler scheduler) =>
        Task.Factory.StartNew(function, cancellationToken, TaskCreationOptions.DenyChildAttach, scheduler);

    /// <summary>
    /// Task.Run unwraps the inner task, so the returned task completes when the async function
    /// finishes.
    /// </summary>
    public Task TaskRun(Func<Task> function, CancellationToken cancellationToken) => Task.Run(function, cancellationToken);

    public Task<T> TaskRun<T>(Func<Task<T>> function, CancellationToken cancellationToken) => Task.Run(function, cancellationToken);
}
