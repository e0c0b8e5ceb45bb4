/*
 * Keeps a maintenance screen in front of the user while maintenance mode is on. The constructor
 * subscribes to mode changes and immediately applies the current mode, so starting during
 * maintenance also shows the screen. Entering maintenance closes a dialog on top, pushes the
 * maintenance view model unless it is already on top, and locks navigation. Leaving maintenance
 * unlocks navigation and closes the maintenance view model if it is on top. Dispose removes the
 * subscription.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.MaintenanceMode;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.MaintenanceMode;

namespace Mobile.ViewModels.Services.Navigation;

[Export(typeof(IMaintenanceNavigationAutoStartupService))]
public class MaintenanceNavigationAutoStartupService : IMaintenanceNavigationAutoStartupService, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MaintenanceNavigationAutoStartupService));
    private readonly IMaintenanceModeInfoService _maintenanceModeInfoService;
    private readonly INavigationService _navigationService;
    private readonly INavigationState _navigationState;
    private readonly ITopViewModelService _topViewModelService;

    public MaintenanceNavigationAutoStartupService
    (
        IMaintenanceModeInfoService maintenanceModeInfoService,
        INavigationService navigationService,
        INavigationState navigationState,
        ITopViewModelService topViewModelService
    )
    {
        _navigationService = navigationService;
        _navigationState = navigationState;
        _topViewModelService = topViewModelService;
        _maintenanceModeInfoService = maintenanceModeInfoService;
        // Subscribing before reading the current mode means a change arriving after the read is
        // still handled; the push checks the top first, so handling a change twice pushes only
        // once.
        _maintenanceModeInfoService.MaintenanceModeChanged += OnMaintenanceModeChanged;

        if (_maintenanceModeInfoService.MaintenanceMode.IsMaintenanceMode)
        {
            TryPushMaintenanceModeViewModel();
        }
    }

    private void OnMaintenanceModeChanged(Mobile.Domain.MaintenanceMode.MaintenanceMode maintenanceMode)
    {
        _logger.Info("OnMaintenanceModeChanged");
        if (maintenanceMode.IsMaintenanceMode)
        {
            TryPushMaintenanceModeViewModel();
        }
        else
        {
            TryCloseMaintenanceModeViewModel();
        }
    }

    private void TryPushMaintenanceModeViewModel()
    {
        _logger.Info($"{nameof(TryPushMaintenanceModeViewModel)}:{nameof(_topViewModelService.NavigatableViewModel)}={_topViewModelService.NavigatableViewModel?.GetType()}");
        // Only one dialog is closed. The top is read again afterwards, so the next check sees what
        // lies under the dialog, and the push is skipped when maintenance is already shown.
        if (_topViewModelService.NavigatableViewModel is IDialogViewModel)
        {
            _navigationService.TryDisposeAndClose(_topViewModelService.NavigatableViewModel);
        }

        if (_topViewModelService.NavigatableViewModel is not IMaintenanceModeViewModel)
        {
            _navigationService.Push(typeof(MaintenanceModeViewModel), null);
        }

        _navigationState.IsLocked = true;
    }

    private void TryCloseMaintenanceModeViewModel()
    {
        _logger.Info($"{nameof(TryCloseMaintenanceModeViewModel)}:{nameof(_topViewModelService.NavigatableViewModel)}={_topViewModelService.NavigatableViewModel?.GetType()}");
        // Unlocking comes before the close, mirroring the push path where the lock is set only
        // after pushing; a top view model other than maintenance is left in place.
        _navigationState.IsLocked = false;
        if (_topViewModelService.NavigatableViewModel is IMaintenanceModeViewModel)
        {
            _navigationService.TryDisposeAndClose(_topViewModelService.NavigatableViewModel);
        }
    }

    public void Dispose()
    {
        _maintenanceModeInfoService.MaintenanceModeChanged -= OnMaintenanceModeChanged;
    }
}
