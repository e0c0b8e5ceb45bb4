using System;

namespace Mobile.ViewModels.Commands;

/// <summary>
/// Synchronous command whose CanExecute and Execute run on the main thread through a dispatcher built
/// from the main-thread overrides. Derived classes customise behaviour only through those overrides.
/// </summary>
public abstract class MobileCommandBase : MobileNonParameterizedCommandBase
{
    private readonly ICommandDispatcher _commandDispatcher;
    private readonly bool _canExecuteAlwaysTrue;

    protected MobileCommandBase(bool defaultCanExecuteValueBeforeCalculationInMainThread = true, bool canExecuteAlwaysTrue = false)
    {
        _canExecuteAlwaysTrue = canExecuteAlwaysTrue;

        // The overrides are passed as delegates; the dispatcher calls them only after construction.
        _commandDispatcher = MobileCommandDispatcherFactory.Instance.CreateCommandDispatcher(this, CanExecuteForMainThread,
            ExecuteForMainThread, defaultCanExecuteValueBeforeCalculationInMainThread);
    }

    protected abstract void ExecuteForMainThread();

    protected virtual bool CanExecuteForMainThread()
    {
        return true;
    }

    public sealed override void Execute()
    {
        _commandDispatcher.Execute();
    }

    public sealed override bool CanExecute()
    {
        return _canExecuteAlwaysTrue || _commandDispatcher.CanExecute();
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

    public override void Dispose()
    {
        _commandDispatcher.Dispose();

        base.Dispose();
    }
}
