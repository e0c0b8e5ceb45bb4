/*
 * Performs navigation on the main thread against the shared back stack: pushing screens, replacing
 * the whole stack and closing screens, while keeping the selected app in step with the top item.
 * Every stack change first notifies the BeforeNavigate listeners. A push removes an existing item
 * of the same type unless circular navigation is allowed, drops a dialog on top, then creates and
 * pushes a new item. Replacing the stack keeps current items up to the last one, within a prefix
 * of matching types, whose view model was reinitialized with the new parameter; it deletes the
 * rest and pushes the remaining configured items. While navigation is locked, pushes and stack
 * replacement are ignored.
 */
using Mobile.Domain.Services.App;
using Mobile.Domain.Services.Apps;
using Mobile.ViewModels.Apps;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Dialogs.Base;
using Core.Tools.Extensions;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.TestTools.Performance;
using Core.Tools.Threading.Asserts;

namespace Mobile.ViewModels.Services.Navigation.BackStack;

[Export(InstanceKind.SingleInstance, typeof(INavigationServiceInternal))]
public class NavigationService : INavigationServiceInternal
{
    private readonly IBackStackItemFactory _backStackItemFactory;

    private readonly IBackStackStateValidationService _backStackStateValidationService;

    private readonly ICurrentAppService _currentAppService;

    private readonly IDeleteItemFromBackStackService _deleteItemFromBackStackService;

    private readonly IMainThreadBackStack _mainThreadBackStack;

    private readonly INavigationState _navigationState;

    private readonly IThreadZoneAwareInitializationService _threadZoneAwareInitializationService;

    /// <summary>
    /// Because this is a set, subscribing the same delegate twice registers it once, and a single
    /// removal unsubscribes it.
    /// </summary>
    private readonly HashSet<Action> _beforeNavigateListeners = new HashSet<Action>();

    public NavigationService(IMainThreadBackStack mainThreadBackStack,
                             IBackStackItemFactory backStackItemFactory,
                             IThreadZoneAwareInitializationService threadZoneAwareInitializationService,
                             INavigationState navigationState,
                             ICurrentAppService currentAppService,
                             IBackStackStateValidationService backStackStateValidationService,
                             IDeleteItemFromBackStackService deleteItemFromBackStackService)
    {
        _navigationState   = navigationState;
        _currentAppService = currentAppService;
        _backStackStateValidationService = backStackStateValidationService;
        _deleteItemFromBackStackService = deleteItemFromBackStackService;

        _mainThreadBackStack   = mainThreadBackStack;
        _backStackItemFactory  = backStackItemFactory;
        _threadZoneAwareInitializationService = threadZoneAwareInitializationService;
    }

    public void Push(INavigatableViewModel viewModel)
    {
        if (_navigationState.IsLocked) // CloseViewModelCommand lock is unlocked in IsVisibleChanged event of every top-level view
        {
            return;
        }

        PushInternal(viewModel);
    }

    public void Push(Type viewModelType, object? parameter = null)
    {
        ThreadAssert.IsMain();
        // The selected app is updated before the lock check, so it changes even when the locked
        // state drops the push.
        TrySetSelectedApp(viewModelType);

        if (_navigationState.IsLocked) // CloseViewModelCommand lock is unlocked in IsVisibleChanged event of every top-level view
        {
            return;
        }

        PushInternal(viewModelType, parameter);
    }

    public void SetBackStack(IBackStackConfiguration backStackConfiguration)
    {
        if (_navigationState.IsLocked) // CloseViewModelCommand lock is unlocked in IsVisibleChanged event of every top-level view
        {
            return;
        }

        // Validation only logs, so a stack with an unexpected root is still applied.
        _backStackStateValidationService.ValidateRoot(backStackConfiguration);
        _logger.Info($"SetBackStack: {backStackConfiguration.ToLogString()}");
        SetBackStackInternal(backStackConfiguration);
        // The top item, not the configured root, decides the selected app.
        var lastItem = _mainThreadBackStack.MainThreadBackStack.LastOrDefault();
        if (lastItem is not null)
        {
            TrySetSelectedApp(lastItem.ViewModelType);
        }
    }

    public void SetBackStack(Type viewModelType, object? parameter = null)
    {
        var backStackConfiguration = new BackStackConfiguration([new BackStackConfigurationItem(viewModelType, parameter)]);
        SetBackStack(backStackConfiguration);
    }

    public void TryDisposeAndClose(INavigatableViewModel fullScreenViewModel)
    {
        // Listeners are notified even when the delete service ignores the close because navigation
        // is locked.
        RaiseBeforeNavigate();
        var viewModelType = fullScreenViewModel.GetType();
        _logger.Info($"{PerformanceLogMark.NavigationStarted} Pop {viewModelType.Name} {viewModelType.GetHashCode()}");
        _deleteItemFromBackStackService.TryDisposeAndDelete(fullScreenViewModel);
        var lastItem = _mainThreadBackStack.MainThreadBackStack.LastOrDefault();
        if (lastItem is not null)
        {
            TrySetSelectedApp(lastItem.ViewModelType);
        }
    }

    public event Action? BeforeNavigate
    {
        add => _beforeNavigateListeners.Add(value);
        remove => _beforeNavigateListeners.Remove(value);
    }

    /// <summary>
    /// With one item left, closing it would empty the stack, and the delete service would then kill
    /// the application.
    /// </summary>
    public bool CanCloseWithoutKillApp() => _mainThreadBackStack.MainThreadBackStack.Count > 1;

    private void RaiseBeforeNavigate()
    {
        // Iterating over a snapshot lets a listener unsubscribe while it is being notified.
        foreach (var listener in _beforeNavigateListeners.ToArray())
        {
            listener.Raise();
        }
    }

    private void TrySetSelectedApp(Type viewModelType)
    {
        // A type that maps to no app leaves the selected app unchanged.
        var appKind = viewModelType.ToAppKind();
        if (appKind is not null)
        {
            _currentAppService.SelectedApp = appKind.Value;
        }
    }

    private void PushInternal(INavigatableViewModel viewModelInstance)
    {
        ThreadAssert.IsMain();
        var viewModelType = viewModelInstance.GetType();
        // The circular check runs before logging and may raise BeforeNavigate itself, so listeners
        // can be notified twice for one push.
        PreventCircularNavigationIfNeeded(viewModelType);

        _logger.Info($"{PerformanceLogMark.NavigationStarted} Push {viewModelType.Name} {viewModelInstance.GetHashCode()}");
        RaiseBeforeNavigate();
        // A dialog on top is closed rather than left beneath the new screen.
        RemoveTopDialogViewModelBackStackItem();
        var backStackItem = _backStackItemFactory.Create(viewModelInstance);
        _mainThreadBackStack.Push(backStackItem);
    }

    private void PushInternal(Type viewModelType, object? parameter = null)
    {
        ThreadAssert.IsMain();
        PreventCircularNavigationIfNeeded(viewModelType);

        _logger.Info($"{PerformanceLogMark.NavigationStarted} Push {viewModelType.Name}");
        RaiseBeforeNavigate();
        RemoveTopDialogViewModelBackStackItem();
        var backStackItem = _backStackItemFactory.Create(viewModelType, parameter);
        _mainThreadBackStack.Push(backStackItem);
    }

    private void RemoveTopDialogViewModelBackStackItem()
    {
        var lastItem = _mainThreadBackStack.MainThreadBackStack.LastOrDefault();
        if (lastItem is not null && lastItem.ViewModel is IDialogViewModel viewModel)
        {
            _deleteItemFromBackStackService.TryDisposeAndDelete(lastItem);
        }
    }

    private void PreventCircularNavigationIfNeeded(Type viewModelType)
    {
        if (typeof(IViewModelWithAllowedCircularNavigation).IsAssignableFrom(viewModelType))
        {
            return;
        }

        // Only the first item of exactly this type is removed, on its own; the items above it
        // stay.
        var itemWithTheSameViewModelTypeAsRequested = _mainThreadBackStack.MainThreadBackStack.FirstOrDefault(item => item.ViewModelType == viewModelType);
        if (itemWithTheSameViewModelTypeAsRequested is not null)
        {
            RaiseBeforeNavigate();
            _deleteItemFromBackStackService.TryDisposeAndDelete(itemWithTheSameViewModelTypeAsRequested);
        }
    }

    private void SetBackStackInternal(IBackStackConfiguration backStackConfiguration)
    {
        ThreadAssert.IsMain();
        RaiseBeforeNavigate();
        // The new items start one past the last reused item, or at 0 when none is reused. For a
        // current stack [A, B, C] and a configuration [A, B, D] where A and B are reinitialized,
        // indexFrom is 2, so C is deleted and D is pushed.
        var indexFrom = ReinitializeIfPossible(_mainThreadBackStack.MainThreadBackStack, backStackConfiguration.BackStack)
                     ?.Let(index => index + 1) ?? 0;
        _deleteItemFromBackStackService.DeleteStartingFromIndex(indexFrom);
        for (var i = indexFrom; i < backStackConfiguration.BackStack.Count; i++)
        {
            var item = backStackConfiguration.BackStack[i];
            // The public Push is used, so each item goes through the lock check, the circular
            // check and the selected-app update.
            Push(item.ViewModelType, item.ViewModelParameter);
        }
    }

    private int? ReinitializeIfPossible(IReadOnlyList<IBackStackItem> currentBackStack, IReadOnlyList<IBackStackConfigurationItem> newBackStackConfiguration)
    {
        int? retval = null;
        for (var i = 0; i < Math.Min(currentBackStack.Count, newBackStackConfiguration.Count); i++)
        {
            var currentBackStackItem = currentBackStack[i];
            var newBackStackConfigurationItem = newBackStackConfiguration[i];
            var currentBackStackItemViewModel = currentBackStackItem.ViewModel;
            // Reuse stops at the first position whose view model is missing or whose exact runtime
            // type differs; a subclass does not match.
            if (currentBackStackItemViewModel is null ||
                currentBackStackItemViewModel.GetType() != newBackStackConfigurationItem.ViewModelType)
            {
                return retval;
            }

            // A matching view model that is not initializable does not advance retval, so it is
            // kept only if a later initializable item is reinitialized; otherwise deletion starts
            // at or below it.
            if (currentBackStackItemViewModel is IInitializableViewModel initializableViewModel)
            {
                var parameter = newBackStackConfigurationItem.ViewModelParameter;
                var reinitialized = _threadZoneAwareInitializationService.ReinitializeIfPossible(initializableViewModel, parameter);
                if (!reinitialized)
                {
                    // A failed reinitialization ends the scan, so this item and every item after
                    // it are recreated.
                    return retval;
                }

                retval = i;
            }
        }

        return retval;
    }

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(NavigationService));
}
