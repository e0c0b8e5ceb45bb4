namespace Core.Binding.Core;

/// <summary>
/// A command without parameter as the views bind it: Execute runs it, CanExecute tells whether it
/// may run now, and CanExecuteChanged tells bound controls to ask CanExecute again.
/// </summary>
public interface IMobileCommand : IDisposable
{
    event EventHandler CanExecuteChanged;

    bool CanExecute();

    void Execute();

    /// <summary>
    /// Raises CanExecuteChanged, for owners whose condition has changed.
    /// </summary>
    void RaiseCanExecuteChanged();
}
