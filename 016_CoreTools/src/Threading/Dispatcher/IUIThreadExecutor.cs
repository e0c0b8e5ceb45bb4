namespace Core.Tools.Threading.Dispatcher;

/// <summary>
/// Runs an action on the UI thread: at once when called there, else queued to it.
/// </summary>
public interface IUIThreadExecutor
{
    void Execute(Action action, string actionName);
}
