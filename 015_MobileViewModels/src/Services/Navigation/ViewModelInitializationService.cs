/*
 * Both public methods end in StartInitialization; reinitialization starts only for view models
 * that allow a second one.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Services.Navigation;

/// <summary>
/// Starts InitializeAsync of initializable view models without waiting for it: the view model
/// shows its own progress until its initialization completes. A failed initialization is logged.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(IViewModelInitializationService))]
public class ViewModelInitializationService : IViewModelInitializationService
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ViewModelInitializationService));

    public void Initialize(INavigatableViewModel viewModel, object parameter)
    {
        if (viewModel is IInitializableViewModel initializableViewModel)
        {
            StartInitialization(initializableViewModel, parameter);
        }
    }

    public bool ReinitializeIfPossible(INavigatableViewModel viewModel, object parameter)
    {
        // False, and nothing starts, when the view model is not initializable or
        // IsSecondInitializationAllowed is false.
        if (viewModel is not IInitializableViewModel { IsSecondInitializationAllowed: true } initializableViewModel)
        {
            return false;
        }

        StartInitialization(initializableViewModel, parameter);
        // True means initialization was started, not that it finished or succeeded.
        return true;
    }

    private static void StartInitialization(IInitializableViewModel viewModel, object parameter)
    {
        Task initialization;
        // An exception thrown before InitializeAsync returns a task is logged here and never
        // reaches the caller.
        try
        {
            initialization = viewModel.InitializeAsync(parameter);
        }
        catch (Exception e)
        {
            _logger.Error(e);
            return;
        }

        // A null task is skipped; with OnlyOnFaulted a cancelled task is not logged, and a faulted
        // one logs its AggregateException.
        initialization?.ContinueWith(task => _logger.Error(task.Exception), TaskContinuationOptions.OnlyOnFaulted);
    }
}
