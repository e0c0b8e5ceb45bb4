using System;
using System.Diagnostics;

namespace Mobile.ViewModels.Commands;

/// <summary>
/// Relay command over delegates. Without a predicate it can always execute. With
/// disableWhileExecuting it cannot execute while its action runs.
/// </summary>
[DebuggerStepThrough]
[DebuggerNonUserCode]
public class MobileRelayCommand : MobileCommandBase
{
    private readonly Action _executeAction;
    private readonly Func<bool>? _canExecute;
    private readonly bool _disableWhileExecuting;
    private bool _isExecuting;

    public MobileRelayCommand(Action executeAction, Func<bool>? canExecute = null, bool disableWhileExecuting = false)
        : base(true, canExecute == null && !disableWhileExecuting)
    {
        _executeAction = executeAction ?? throw new ArgumentNullException(nameof(executeAction));
        _canExecute = canExecute;
        _disableWhileExecuting = disableWhileExecuting;
    }

    protected sealed override bool CanExecuteForMainThread()
    {
        if (_isExecuting)
            return false;

        return _canExecute?.Invoke() ?? true;
    }

    protected sealed override void ExecuteForMainThread()
    {
        if (!_disableWhileExecuting)
        {
            _executeAction();
            return;
        }

        _isExecuting = true;
        RaiseCanExecuteChanged();
        try
        {
            _executeAction();
        }
        finally
        {
            _isExecuting = false;
            RaiseCanExecuteChanged();
        }
    }
}
