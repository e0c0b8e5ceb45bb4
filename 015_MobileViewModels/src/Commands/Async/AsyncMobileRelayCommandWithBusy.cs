/*
 * Relay command built on the busy base. The delegate runs as ExecuteImpl inside the busy
 * operation, and the optional predicate is checked in addition to the not-busy condition.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Mobile.Domain.Async;

namespace Mobile.ViewModels.Commands.Async;

[DebuggerStepThrough]
[DebuggerNonUserCode]
public class AsyncMobileRelayCommandWithBusy : AsyncMobileCommandWithBusyBase, IAsyncMobileRelayCommandWithBusy
{
    private readonly Func<bool>? _canExecute;
    private readonly Func<Task> _executeAction;

    public AsyncMobileRelayCommandWithBusy(IBusyAsyncOperationFactory busyAsyncOperationFactory,
        Func<Task> executeAction, Func<bool>? canExecute, bool defaultCanExecuteValueBeforeCalculationInMainThread = true) : base(busyAsyncOperationFactory, defaultCanExecuteValueBeforeCalculationInMainThread)
    {
        _executeAction = executeAction ?? throw new ArgumentNullException(nameof(executeAction));
        _canExecute = canExecute;
    }

    /// <summary>
    /// Sealed as false so CanExecute always consults the dispatcher, and the dispatcher's check
    /// includes the busy state.
    /// </summary>
    protected sealed override bool CanExecuteAlwaysTrue => false;

    protected override bool CanExecuteImpl()
    {
        // A null predicate allows execution whenever the command is not busy.
        return _canExecute?.Invoke() ?? true;
    }

    protected override async Task ExecuteImpl()
    {
        await _executeAction();
    }
}
