/*
 * General async relay command that wraps a delegate with an optional can-execute predicate. With
 * disableWhileExecuting, each run sets _isExecuting and raises CanExecuteChanged both before and
 * after. CanExecute therefore reports false until the delegate's task completes or fails.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Commands.Async;

[DebuggerStepThrough]
[DebuggerNonUserCode]
public class AsyncMobileRelayCommand : AsyncMobileCommandBase, IAsyncMobileRelayCommand
{
    private readonly Func<bool>? _canExecute;
    private readonly Func<Task> _executeAction;
    private readonly bool _disableWhileExecuting;
    private bool _isExecuting;

    public AsyncMobileRelayCommand(Func<Task> executeAction, Func<bool>? canExecute = null, bool defaultCanExecuteValueBeforeCalculationInMainThread = true,
        bool disableWhileExecuting = false) : base(defaultCanExecuteValueBeforeCalculationInMainThread)
    {
        _executeAction = executeAction ?? throw new ArgumentNullException(nameof(executeAction));
        _canExecute = canExecute;
        _disableWhileExecuting = disableWhileExecuting;
    }

    /// <summary>
    /// Example: with no predicate and disableWhileExecuting false, this is true, and CanExecute
    /// answers true without the dispatcher. Supplying a predicate or setting the disable flag turns
    /// this off.
    /// </summary>
    protected sealed override bool CanExecuteAlwaysTrue => _canExecute == null && !_disableWhileExecuting;

    public override event EventHandler CanExecuteChanged
    {
        add => base.CanExecuteChanged += value;
        remove => base.CanExecuteChanged -= value;
    }

    protected sealed override bool CanExecuteForMainThread()
    {
        if (_isExecuting)
        {
            return false;
        }

        // A missing predicate counts as allowed.
        return _canExecute?.Invoke() ?? true;
    }

    protected sealed override Task ExecuteForMainThread()
    {
        return _disableWhileExecuting ? ExecuteDisabledWhileRunningAsync() : _executeAction();
    }

    private async Task ExecuteDisabledWhileRunningAsync()
    {
        _isExecuting = true;
        RaiseCanExecuteChanged();
        try
        {
            await _executeAction();
        }
        finally
        {
            // Runs in finally, so the flag is cleared and listeners are notified even when the
            // delegate throws; the command does not stay disabled.
            _isExecuting = false;
            RaiseCanExecuteChanged();
        }
    }

}
