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

    /// <remarks>
    /// A command of a modeless dialog is disabled while it runs, like one with disableWhileExecuting.
    /// </remarks>
    public MobileRelayCommand(Action executeAction, Func<bool>? canExecute = null, bool disableWhileExecuting = false,
        bool modelessDialogCommand = false)
        : base(true, canExecute == null && !disableWhileExecuting && !modelessDialogCommand)
    {
        _executeAction = executeAction ?? throw new ArgumentNullException(nameof(executeAction));
        _canExecute = canExecute;
        _disableWhileExecuting = disableWhileExecuting || modelessDialogCommand;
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
