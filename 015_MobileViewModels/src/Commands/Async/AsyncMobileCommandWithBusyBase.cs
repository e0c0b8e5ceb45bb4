/*
 * Adds a busy guard to the async command. Execution runs ExecuteImpl through an
 * IBusyAsyncOperation, and while that operation is busy, CanExecuteForMainThread returns false.
 * Each change of its busy state raises CanExecuteChanged, so listeners query the command again
 * when a run starts and when it ends.
 */
using System.Diagnostics;
using System.Threading.Tasks;
using Mobile.Domain.Async;

namespace Mobile.ViewModels.Commands.Async;

[DebuggerStepThrough]
[DebuggerNonUserCode]
public abstract class AsyncMobileCommandWithBusyBase : AsyncMobileCommandBase, IAsyncMobileRelayCommand
{
    private readonly IBusyAsyncOperation _busyAsyncOperation;

    protected AsyncMobileCommandWithBusyBase(IBusyAsyncOperationFactory busyAsyncOperationFactory,
        bool defaultCanExecuteValueBeforeCalculationInMainThread = true) : base(
        defaultCanExecuteValueBeforeCalculationInMainThread)
    {
        _busyAsyncOperation = busyAsyncOperationFactory.Create(ExecuteImpl);

        _busyAsyncOperation.IsBusyChanged += BusyAsyncOperationOnIsBusyChanged;
    }

    protected abstract Task ExecuteImpl();

    public new void RaiseCanExecuteChanged()
    {
        base.RaiseCanExecuteChanged();
    }

    private void BusyAsyncOperationOnIsBusyChanged()
    {
        RaiseCanExecuteChanged();
    }

    protected sealed override bool CanExecuteForMainThread()
    {
        // Busy is checked first, and && short-circuits, so a subclass condition is not evaluated
        // during a run.
        return !_busyAsyncOperation.IsBusy && CanExecuteImpl();
    }

    protected sealed override async Task ExecuteForMainThread()
    {
        await _busyAsyncOperation.TryStartAsync();
    }

    protected virtual bool CanExecuteImpl()
    {
        return true;
    }

    public override void Dispose()
    {
        _busyAsyncOperation.IsBusyChanged -= BusyAsyncOperationOnIsBusyChanged;

        base.Dispose();
    }
}
