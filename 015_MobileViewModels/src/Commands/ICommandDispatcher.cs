using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Commands;

/// <summary>
/// Runs a command's CanExecute and Execute on the main thread and keeps the last CanExecute result
/// for callers on other threads; CanExecuteChanged is raised on the UI thread.
/// </summary>
public interface ICommandDispatcher : IDisposable
{
    event EventHandler CanExecuteChanged;

    bool CanExecute();

    void Execute();

    Task ExecuteAsync();

    /// <summary>
    /// Recalculates CanExecute on the main thread and then raises CanExecuteChanged.
    /// </summary>
    void RaiseCanExecuteChanged();
}
