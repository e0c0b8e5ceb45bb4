namespace Core.Tools.Disposables;

/// <summary>
/// Runs the action on the first Dispose; later calls do nothing.
/// </summary>
public sealed class RelayDisposable : IDisposable
{
    private Action _action;

    public RelayDisposable(Action action)
    {
        _action = action ?? throw new ArgumentNullException(nameof(action));
    }

    public void Dispose()
    {
        Interlocked.Exchange(ref _action, null)?.Invoke();
    }
}
