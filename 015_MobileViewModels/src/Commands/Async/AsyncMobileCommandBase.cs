/*
 * Base for parameterless async commands that hand both execution and the can-execute check to a
 * dispatcher. MobileCommandDispatcherFactory.Instance builds that dispatcher from this class's
 * CanExecuteForMainThread and ExecuteForMainThread. Execute, ExecuteAsync, CanExecuteChanged and
 * RaiseCanExecuteChanged all forward to it, and CanExecuteAlwaysTrue lets subclasses bypass it.
 */
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Commands.Async;

public abstract class AsyncMobileCommandBase : MobileNonParameterizedCommandBase, IAsyncMobileCommand
{
    private readonly ICommandDispatcher _commandDispatcher;

    protected AsyncMobileCommandBase(bool defaultCanExecuteValueBeforeCalculationInMainThread = true)
    {
        _commandDispatcher = MobileCommandDispatcherFactory.Instance.CreateAsyncCommandDispatcher(this, CanExecuteForMainThread,
            ExecuteForMainThread, defaultCanExecuteValueBeforeCalculationInMainThread);
    }

    protected virtual bool CanExecuteAlwaysTrue => false;

    protected abstract Task ExecuteForMainThread();

    public Task ExecuteAsync()
    {
        return _commandDispatcher.ExecuteAsync();
    }

    public sealed override void Execute()
    {
        _commandDispatcher.Execute();
    }

    public sealed override bool CanExecute()
    {
        // When CanExecuteAlwaysTrue is true, the dispatcher is not asked at all. The property is
        // read on every call, so a subclass may compute it from fields that are set after this
        // constructor runs.
        return CanExecuteAlwaysTrue || _commandDispatcher.CanExecute();
    }

    public override event EventHandler CanExecuteChanged
    {
        add => _commandDispatcher.CanExecuteChanged += value;
        remove => _commandDispatcher.CanExecuteChanged -= value;
    }

    public override void RaiseCanExecuteChanged()
    {
        _commandDispatcher.RaiseCanExecuteChanged();
    }

    protected virtual bool CanExecuteForMainThread()
    {
        return true;
    }

    public override void Dispose()
    {
        _commandDispatcher.Dispose();

        base.Dispose();
    }
}
