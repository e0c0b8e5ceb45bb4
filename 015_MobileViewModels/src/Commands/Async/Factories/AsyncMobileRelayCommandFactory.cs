using System;
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Async;
using Mobile.ViewModels.Commands.Async;

namespace Mobile.ViewModels.Commands.Async.Factories;

/// <summary>
/// Each call returns a new, caller-owned command. A null predicate yields an always-executable
/// command.
/// </summary>
[Export(InstanceKind.SingleInstancePerTopLevelResolve, typeof(IAsyncMobileRelayCommandFactory))]
public class AsyncMobileRelayCommandFactory : IAsyncMobileRelayCommandFactory
{
    /// <remarks>
    /// A command of a modeless dialog is disabled while it runs, so a second tap cannot complete
    /// or close the dialog twice.
    /// </remarks>
    public IAsyncMobileRelayCommand Create(Func<Task> executeAction, Func<bool>? canExecuteAction = null,
        bool defaultCanExecuteValueBeforeCalculationInMainThread = true, bool modelessDialogCommand = false)
    {
        return new AsyncMobileRelayCommand(executeAction, canExecuteAction, defaultCanExecuteValueBeforeCalculationInMainThread,
            disableWhileExecuting: modelessDialogCommand);
    }
}
