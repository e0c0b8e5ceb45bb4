namespace Core.Tools.Tasks;

/// <summary>
/// Starts work on a scheduler; an injectable stand-in for Task.Factory and Task.Run.
/// </summary>
public interface ITaskFactory
{
    Task StartNew(Action action, TaskScheduler scheduler);

    Task StartNew(Action action, CancellationToken cancellationToken, TaskScheduler scheduler);

    Task<T> StartNew<T>(Func<T> function, TaskScheduler scheduler);

    Task<T> StartNew<T>(Func<T> function, CancellationToken cancellationToken, TaskScheduler scheduler);

    Task TaskRun(Func<Task> function, CancellationToken cancellationToken);

    Task<T> TaskRun<T>(Func<Task<T>> function, CancellationToken cancellationToken);
}
