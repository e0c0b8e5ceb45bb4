using Core.Binding.Core;

namespace Mobile.ViewModels.Commands.SkipQuickClickCommand;

/// <summary>
/// Runs the wrapped command, but ignores an execution that comes within the interval after the last one.
/// CanExecute and CanExecuteChanged are the wrapped command's; disposing unsubscribes and leaves it alive.
/// </summary>
public sealed class SkipQuickClickCommand : IMobileCommand
{
    private readonly IMobileCommand _command;
    private readonly TimeSpan _interval;
    private DateTime _lastExecutionUtc = DateTime.MinValue;

    public SkipQuickClickCommand(IMobileCommand command, TimeSpan interval)
    {
        _command = command;
        _interval = interval;
        _command.CanExecuteChanged += OnCanExecuteChanged;
    }

    public event EventHandler CanExecuteChanged;

    public bool CanExecute() => _command.CanExecute();

    public void Execute()
    {
        var now = DateTime.UtcNow;
        if (now - _lastExecutionUtc < _interval)
        {
            return;
        }

        _lastExecutionUtc = now;
        _command.Execute();
    }

    public void RaiseCanExecuteChanged() => _command.RaiseCanExecuteChanged();

    public void Dispose() => _command.CanExecuteChanged -= OnCanExecuteChanged;

    private void OnCanExecuteChanged(object sender, EventArgs e) => CanExecuteChanged?.Invoke(this, e);
}
