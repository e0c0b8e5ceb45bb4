using Core.Container;

namespace Core.Tools.Threading.Dispatcher;

/// <summary>
/// Runs actions through the UI thread's dispatcher: synchronously when already on the UI thread,
/// else queued.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IUIThreadExecutor))]
public sealed class UIThreadExecutor : IUIThreadExecutor
{
    private readonly IUIThreadDispatcher _uiThreadDispatcher;

    public UIThreadExecutor(IUIThreadDispatcher uiThreadDispatcher)
    {
        _uiThreadDispatcher = uiThreadDispatcher;
    }

    public void Execute(Action action, string actionName) => _uiThreadDispatcher.TryExecuteSyncOrSchedule(action, actionName);
}
