namespace Core.Binding.Core;

/// <summary>
/// Relay command for work that belongs to the UI thread: Execute runs the action on the UI thread
/// (through <see cref="MvxUIThreadDispatcher"/>, at once when already there or when no platform
/// dispatcher exists) if the predicate allows it; CanExecute asks the predicate each time, and
/// CanExecuteChanged is raised on the UI thread. Without a predicate it can always execute.
/// </summary>
public class UIThreadRelayCommand : IMobileCommand
{
    private Action _execute;
    private Func<bool> _canExecute;
    private bool _isDisposed;

    public UIThreadRelayCommand(Action execute, Func<bool> canExecute = null)
    {
        _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        _canExecute = canExecute;
    }

    public event EventHandler CanExecuteChanged;

    public bool CanExecute()
    {
        return !_isDisposed && (_canExecute?.Invoke() ?? true);
    }

    public void Execute()
    {
        RunOnUIThread(() =>
        {
            if (CanExecute())
                _execute?.Invoke();
        });
    }

    public void RaiseCanExecuteChanged()
    {
        RunOnUIThread(() =>
        {
            if (!_isDisposed)
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        });
    }

    private static void RunOnUIThread(Action action)
    {
        var dispatcher = MvxUIThreadDispatcher.Instance;
        if (dispatcher == null)
            action();
        else
            dispatcher.RequestMainThreadAction(action);
    }

    public void Dispose()
    {
        _isDisposed = true;
        CanExecuteChanged = null;
        _execute = null;
        _canExecute = null;
    }
}
