/*
 * Declares task schedulers for the main thread, the UI thread and the thread pool.
 */
namespace Core.Tools.Tasks;

public interface ITaskSchedulersProvider
{
    TaskScheduler MainThread { get; }

    TaskScheduler UIThread { get; }

    TaskScheduler ThreadPool { get; }
}
