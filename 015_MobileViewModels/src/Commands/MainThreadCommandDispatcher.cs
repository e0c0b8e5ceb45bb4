using System;
using System.Threading.Tasks;
using Core.Tools;
using Core.Tools.Threading.Dispatcher;

namespace Mobile.ViewModels.Commands;

/// <summary>
/// CanExecute answers from the value last calculated on the main thread; before the first
/// calculation it answers the default given at creation. The first question schedules that
/// calculation (it cannot run in the command's constructor, whose derived part is not built yet).
/// Execute runs on the main thread and only when the command can execute there. Without the
/// dispatchers of <see cref="InfrastructureServices"/> (tests, early start-up) everything runs on the
/// calling thread.
/// </summary>
internal sealed class MainThreadCommandDispatcher : ICommandDispatcher
{
    private readonly object _command;
    private readonly Func<bool> _canExecuteForMainThread;
    private readonly Func<Task> _executeForMainThread;
    private volatile bool _canExecute;
    private volatile bool _isCalculated;
    private volatile bool _isCalculationScheduled;
    private bool _isDisposed;

    public MainThreadCommandDispatcher(object command, Func<bool> canExecuteForMainThread, Func<Task> executeForMainThread,
        bool defaultCanExecuteValueBeforeCalculationInMainThread)
    {
        _command = command;
        _canExecuteForMainThread = canExecuteForMainThread;
        _executeForMainThread = executeForMainThread ?? throw new ArgumentNullException(nameof(executeForMainThread));
        _canExecute = defaultCanExecuteValueBeforeCalculationInMainThread;
    }

    public event EventHandler CanExecuteChanged;

    private static IMainThreadDispatcher MainThreadDispatcher => InfrastructureServices.MainThreadDispatcher;

    private static bool IsOnMainThread => MainThreadDispatcher == null || MainThreadDispatcher.IsMainThread;

    public bool CanExecute()
    {
        if (_isDisposed)
            return false;

        if (!_isCalculated)
        {
            if (IsOnMainThread)
                Calculate();
            else
                ScheduleCalculation(raiseChanged: true);
        }

        return _canExecute;
    }

    public void Execute()
    {
        _ = ExecuteAsync();
    }

    public Task ExecuteAsync()
    {
        if (_isDisposed)
            return Task.CompletedTask;

        if (IsOnMainThread)
            return ExecuteOnMainThread();

        return MainThreadDispatcher.ExecuteAsync(ExecuteOnMainThread, $"{_command?.GetType().Name}.{nameof(Execute)}");
    }

    public void RaiseCanExecuteChanged()
    {
        if (_isDisposed)
            return;

        if (IsOnMainThread)
        {
            Calculate();
            RaiseCanExecuteChangedOnUIThread();
        }
        else
        {
            ScheduleCalculation(raiseChanged: true);
        }
    }

    private Task ExecuteOnMainThread()
    {
        // Checked again here: the state may have changed since a control last asked.
        Calculate();
        return _canExecute ? _executeForMainThread() : Task.CompletedTask;
    }

    private void Calculate()
    {
        _canExecute = _canExecuteForMainThread?.Invoke() ?? true;
        _isCalculated = true;
    }

    private void ScheduleCalculation(bool raiseChanged)
    {
        if (_isCalculationScheduled)
            return;

        _isCalculationScheduled = true;
        MainThreadDispatcher.ExecuteAsync(() =>
        {
            _isCalculationScheduled = false;
            if (_isDisposed)
                return;

            Calculate();
            if (raiseChanged)
                RaiseCanExecuteChangedOnUIThread();
        }, $"{_command?.GetType().Name}.{nameof(CanExecute)}");
    }

    private void RaiseCanExecuteChangedOnUIThread()
    {
        var uiThreadDispatcher = InfrastructureServices.UIThreadDispatcher;
        if (uiThreadDispatcher == null)
        {
            RaiseCanExecuteChangedNow();
            return;
        }

        uiThreadDispatcher.TryExecuteSyncOrSchedule(RaiseCanExecuteChangedNow, $"{_command?.GetType().Name}.{nameof(CanExecuteChanged)}");
    }

    private void RaiseCanExecuteChangedNow()
    {
        if (!_isDisposed)
            CanExecuteChanged?.Invoke(_command ?? this, EventArgs.Empty);
    }

    public void Dispose()
    {
        _isDisposed = true;
        CanExecuteChanged = null;
    }
}
