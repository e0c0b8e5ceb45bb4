namespace Core.Tools.Disposables;

/// <summary>
/// A disposable that runs the actions registered with WhenDisposed on its first Dispose, in the
/// order they were added; an action added after disposal runs at once.
/// </summary>
public sealed class DisposableObject : IDisposable
{
    private readonly object _sync = new();
    private List<Action> _actions = new();

    public bool IsDisposed
    {
        get
        {
            lock (_sync)
            {
                return _actions == null;
            }
        }
    }

    public DisposableObject WhenDisposed(Action action)
    {
        ArgumentNullException.ThrowIfNull(action);

        lock (_sync)
        {
            if (_actions != null)
            {
                _actions.Add(action);
                return this;
            }
        }

        action();
        return this;
    }

    public void Dispose()
    {
        List<Action> actions;
        lock (_sync)
        {
            actions = _actions;
            _actions = null;
        }

        actions?.ForEach(action => action());
    }
}
