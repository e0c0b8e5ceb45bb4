/*
 * Supplies one scheduler per dispatcher thread and the default pool scheduler. Each dispatcher is
 * passed as a lambda, so InfrastructureServices is read only when that lambda is called.
 */
using Core.Container;

namespace Core.Tools.Tasks;

[Export(typeof(ITaskSchedulersProvider), InstanceKind.Singleton)]
public class TaskSchedulersProvider : ITaskSchedulersProvider
{
    public TaskScheduler MainThread { get; } =
        new DispatcherTaskScheduler(() => InfrastructureServices.MainThreadDispatcher, "MainThreadTaskScheduler");

    public TaskScheduler UIThread { get; } =
        new DispatcherTaskScheduler(() => InfrastructureServices.UIThreadDispatcher, "UIThreadTaskScheduler");

    public TaskScheduler ThreadPool => TaskScheduler.Default;
}
