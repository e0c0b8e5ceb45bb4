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
    public IAsyncMobileRelayCommand Create(Func<Task> executeAction, Func<bool>? canExecuteAction = null,
        bool defaultCanExecuteValueBeforeCalculationInMainThread = true)
    {
        return new AsyncMobileRelayCommand(executeAction, canExecuteAction, defaultCanExecuteValueBeforeCalculationInMainThread);
    }
}
