/*
 * Shows a modal dialog saying the app version is no longer supported, then opens the platform
 * store or kills the app, depending on the answer. When the build configuration turns off the
 * version consistency check, nothing is wired up: the singular operation stays null and ShowDialog
 * only sets its flag. Otherwise ShowDialog sets _needShowConfirmation and starts the singular
 * operation, and every orientation change or foreground activation starts it again.
 * ShowConfirmation returns early until the flag is set, and because the flag is never cleared,
 * those events request the dialog again after the first ShowDialog.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation.Log;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Services;
using Mobile.Domain.Application;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Async;
using Mobile.Domain.Services;
using Mobile.Infrastructure.Application.States;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.DeviceOrientation;

namespace Mobile.Infrastructure.Monitors
{
    [Export(InstanceKind.Singleton, typeof(IShowDialogOnAppVersionMismatchService))]
    public class ShowDialogOnAppVersionMismatchService: IShowDialogOnAppVersionMismatchService
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ShowDialogOnAppVersionMismatchService");

        private readonly IDialogService _dialogService;
        private readonly IForegroundApplicationState _foregroundApplicationState;
        private readonly IDeviceOrientationProvider _iuiThreadDeviceOrientationProvider;
        private readonly IKillApplicationService _killApplicationService;
        private readonly IPlatformStoreService _platformStoreService;
        private readonly ISingularAsyncOperation? _singularAsyncOperation;
        /// <summary>
        /// This flag is set once by ShowDialog and never reset. It gates ShowConfirmation and turns
        /// repeated ShowDialog calls into no-ops.
        /// </summary>
        private bool _needShowConfirmation;

        public ShowDialogOnAppVersionMismatchService(IDialogService dialogService, IKillApplicationService killApplicationService, IPlatformStoreService platformStoreService,
            IDeviceOrientationProvider iuiThreadDeviceOrientationProvider, IForegroundApplicationState foregroundApplicationState, ISingularAsyncOperationFactory singularAsyncOperationFactory,
            IBuildConfiguration buildConfiguration)
        {
            _dialogService = dialogService;
            _killApplicationService = killApplicationService;
            _platformStoreService = platformStoreService;
            _iuiThreadDeviceOrientationProvider = iuiThreadDeviceOrientationProvider;
            _foregroundApplicationState = foregroundApplicationState;
            
            if (!buildConfiguration.IsApplicationVersionConsistencyCheckEnabled)
            {
                return;
            }
            // The event handlers are attached only here, once the consistency check is known to be
            // enabled.
            _singularAsyncOperation = singularAsyncOperationFactory.Create("ShowDialogOnAppVersionMismatchService", ShowConfirmation);
            _iuiThreadDeviceOrientationProvider.OrientationChangedInMainThread += StartSingularOperation;
            _foregroundApplicationState.Activated += StartSingularOperation;
        }
        
        public void ShowDialog()
        {
            // A second call returns without starting the operation. Later showings come only from
            // the orientation and activation events.
            if (_needShowConfirmation)
            {
                return;
            }
            _needShowConfirmation = true;
            _singularAsyncOperation?.Start();
        }

        /// <summary>
        /// This adapter lets the orientation event, which passes the new orientation, reuse the
        /// parameterless starter. The orientation value is ignored.
        /// </summary>
        private void StartSingularOperation(Mobile.ViewModels.Services.DeviceOrientation.DeviceOrientation obj)
        {
            StartSingularOperation();
        }
        
        private void StartSingularOperation()
        {
            _singularAsyncOperation?.Start();
        }

        private async Task ShowConfirmation(IPublicCancellationToken a)
        {
            if (!_needShowConfirmation)
            {
                return;
            }
            var result = await _dialogService.ShowModalConfirmationWithNavigationLockAsync(MobileStrings.UpdateRequired, MobileStrings.OldAppVersionIsNotSupportedAnymorePleaseUpdate,
                MobileStrings.Update, MobileStrings.CloseApp);
            // Any result for which SucceededWith(true) is false kills the application, not just an
            // explicit Close App answer.
            if (result.SucceededWith(true))
            {
                UpdateApplication();
            }
            else
            {
                _logger.Info("Kill Application. Application version mismatch: update rejected");
                ExitApplication();
            }
        }

        private void ExitApplication()
        {
            _killApplicationService.KillApplication();
        }
        
        private void UpdateApplication()
        {
            _platformStoreService.TryGoToStore();
        }

        /// <summary>
        /// Removing handlers that were never attached, as when the check is disabled, has no
        /// effect, and the null operation is skipped by the null-conditional call.
        /// </summary>
        public void Dispose()
        {
            _iuiThreadDeviceOrientationProvider.OrientationChangedInMainThread -= StartSingularOperation;
            _foregroundApplicationState.Activated -= StartSingularOperation;
            _singularAsyncOperation?.Dispose();
        }
    }
}
