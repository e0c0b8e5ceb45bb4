using System;
using System.Threading.Tasks;
using Mobile.ViewModels.Commands.Async;

namespace Mobile.ViewModels.Commands.Async.Factories;

public interface IAsyncMobileRelayCommandWithBusyFactory
{
    IAsyncMobileRelayCommandWithBusy Create(Func<Task> executeAction, Func<bool>? canExecute,
        bool defaultCanExecuteValueBeforeCalculationInMainThread = true);

    IAsyncMobileRelayCommandWithBusy Create(Func<Task> executeAction);

    /// <summary>
    /// With runTaskInstantly false the task starts only after the executing call has returned.
    /// </summary>
    IAsyncMobileRelayCommandWithBusy Create(Func<Task> executeAction, Func<bool>? canExecute, bool runTaskInstantly,
        bool defaultCanExecuteValueBeforeCalculationInMainThread = true);
}
