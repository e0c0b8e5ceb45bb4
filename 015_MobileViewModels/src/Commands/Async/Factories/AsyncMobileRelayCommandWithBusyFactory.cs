/*
 * Creates busy-guarded relay commands that share the injected busy-operation factory. The two
 * shorter overloads funnel into the main one. One passes no predicate; the other can wrap the
 * action so that it begins with Task.Yield.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Async;

namespace Mobile.ViewModels.Commands.Async.Factories;

[Export(InstanceKind.SingleInstancePerTopLevelResolve, typeof(IAsyncMobileRelayCommandWithBusyFactory))]
public class AsyncMobileRelayCommandWithBusyFactory : IAsyncMobileRelayCommandWithBusyFactory
{
    private readonly IBusyAsyncOperationFactory _busyAsyncOperationFactory;

    public AsyncMobileRelayCommandWithBusyFactory(IBusyAsyncOperationFactory busyAsyncOperationFactory)
    {
        _busyAsyncOperationFactory = busyAsyncOperationFactory;
    }

    public IAsyncMobileRelayCommandWithBusy Create(Func<Task> executeAction, Func<bool>? canExecute, bool defaultCanExecuteValueBeforeCalculationInMainThread = true)
    {
        return new AsyncMobileRelayCommandWithBusy(_busyAsyncOperationFactory, executeAction, canExecute, defaultCanExecuteValueBeforeCalculationInMainThread);
    }

    public IAsyncMobileRelayCommandWithBusy Create(Func<Task> executeAction)
    {
        // With no predicate, only the busy state limits execution.
        return Create(executeAction, null);
    }

    /// <summary>
    /// A task that does not run instantly first yields, so it starts after the executing call.
    /// </summary>
    public IAsyncMobileRelayCommandWithBusy Create(Func<Task> executeAction, Func<bool>? canExecute, bool runTaskInstantly,
        bool defaultCanExecuteValueBeforeCalculationInMainThread = true)
    {
        // With runTaskInstantly true, the action is passed through unchanged. Otherwise the
        // wrapper yields before awaiting it, and the busy operation tracks the whole wrapper task,
        // including that delay.
        Func<Task> action = runTaskInstantly
            ? executeAction
            : async () =>
            {
                await Task.Yield();
                await executeAction();
            };

        return Create(action, canExecute, defaultCanExecuteValueBeforeCalculationInMainThread);
    }
}
