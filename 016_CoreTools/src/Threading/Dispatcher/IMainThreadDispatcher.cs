using Core.Tools.Cancellation;

namespace Core.Tools.Threading.Dispatcher;

/// <summary>
/// The thread that runs the business logic (repositories, connection callbacks, view models' main side).
/// </summary>
public interface IMainThreadDispatcher : IThreadDispatcher
{
    bool IsMainThread { get; }

    Task TryExecuteAsyncOrSchedule(Action action, string actionName, IPublicCancellationToken cancellationToken);

    Task RunAsyncOnMainThread(Action action);
}
