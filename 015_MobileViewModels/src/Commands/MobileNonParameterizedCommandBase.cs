using System;
using Core.Binding.Core;

namespace Mobile.ViewModels.Commands;

/// <summary>
/// Base of the app's commands, which take no parameter.
/// </summary>
public abstract class MobileNonParameterizedCommandBase : IMobileCommand
{
    public abstract event EventHandler CanExecuteChanged;

    public abstract bool CanExecute();

    public abstract void Execute();

    public abstract void RaiseCanExecuteChanged();

    public virtual void Dispose()
    {
    }
}
