/*
 * Shows a message box at once when nothing blocks it, and otherwise keeps it pending until the app
 * reaches a state where it may appear. A dialog may show only if the current broker is not
 * suspended, the what's-new service is ready, no account login awaits confirmation, and no
 * authentication view model is on the back stack. While a dialog is pending, account confirmation
 * and navigation-end events start the singular async operation, which re-checks these conditions
 * and shows the dialog once they pass. The service also publishes a ready status, which stays
 * false as long as a dialog is pending.
 */
using System;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Async;
using Mobile.Domain.Broker;
using Mobile.Domain.Services;
using Mobile.Infrastructure.Services.WhatsNew;
using Mobile.ViewModels.CId;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using System.Threading.Tasks;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.Algo;

[Export(InstanceKind.Singleton, typeof(IAlgoFileDelayDialogIfNeededService))]
public class AlgoFileDelayDialogIfNeededService : ReadyStatusProviderBase, IAlgoFileDelayDialogIfNeededService
{
    private readonly IBackStackInformationService _backStackInformationService;
    private readonly IBrokerIsSuspendedProvider _brokerIsSuspendedProvider;
    private readonly IDialogService _dialogService;
    private readonly ISingularAsyncOperation _tryShowDialogsAsyncOperation;
    private readonly IWhatsNewService _whatsNewService;
    private readonly IFirstAvailableAccountLoggedInService _firstAvailableAccountLoggedInService;
    private readonly INavigationService _navigationService;
    private readonly ITopViewModelService _topViewModelService;
    /// <summary>
    /// The single pending dialog. A second call made while one is pending overwrites it, so only
    /// the latest message is shown. Null means nothing is pending, and readiness requires null.
    /// </summary>
    private DialogInfo? _cachedDialog;
    /// <summary>
    /// Stops a second run from showing the same pending dialog while the first run is still
    /// awaiting the message box.
    /// </summary>
    private bool _isDialogShown;

    public AlgoFileDelayDialogIfNeededService(IDialogService dialogService, IWhatsNewService whatsNewService,
        INavigationService navigationService, IBrokerIsSuspendedProvider brokerIsSuspendedProvider,
        ISingularAsyncOperationFactory singularAsyncOperationFactory, ITopViewModelService topViewModelService,
        IBackStackInformationService backStackInformationService, IFirstAvailableAccountLoggedInService firstAvailableAccountLoggedInService) : base(ThreadKind.MainThread)
    {
        _dialogService = dialogService;
        _whatsNewService = whatsNewService;
        _navigationService = navigationService;
        _brokerIsSuspendedProvider = brokerIsSuspendedProvider;
        _topViewModelService = topViewModelService;
        _backStackInformationService = backStackInformationService;
        _firstAvailableAccountLoggedInService = firstAvailableAccountLoggedInService;
        // Event handlers call the parameterless overload, which only starts this operation. The
        // operation runs the cancellable async overload.
        _tryShowDialogsAsyncOperation = singularAsyncOperationFactory.Create(nameof(AlgoFileDelayDialogIfNeededService),
            TryShowCachedDialog);
        // These two subscriptions last for the service's lifetime. The retry events added in
        // SubscribeToEvents exist only while a dialog is pending.
        _topViewModelService.TypeOfNavigatableViewModelChanged += UpdateReadyStatus;
        // Fires even when nothing is pending. In that case the run only refreshes readiness.
        _whatsNewService.IsReadyChanged += TryShowCachedDialog;
        UpdateReadyStatus();
    }

    public async Task ShowMessageBoxAsync(string title, string content, string button)
    {
        // When the dialog is shown directly, nothing is cached and ready status is left untouched.
        if (CanShowDialog())
            await _dialogService.ShowMessageBoxAsync(title, content, button);
        else
        {
            _cachedDialog = new DialogInfo(title, content, button);
            SubscribeToEvents();
            // Because _cachedDialog is now non-null, this drives IsReady to false until the dialog
            // has been shown.
            UpdateReadyStatus();
        }
    }

    private void SubscribeToEvents()
    {
        // Removing the handlers first keeps each one attached once, even when several dialogs are
        // cached in a row.
        UnsubscribeFromEvents();
        _firstAvailableAccountLoggedInService.Confirmed += TryShowCachedDialog;
        _navigationService.NavigationEnded += TryShowCachedDialog;
    }

    private void UnsubscribeFromEvents()
    {
        _firstAvailableAccountLoggedInService.Confirmed -= TryShowCachedDialog;
        _navigationService.NavigationEnded -= TryShowCachedDialog;
    }

    private void TryShowCachedDialog()
    {
        _tryShowDialogsAsyncOperation.Start();
    }

    private async Task TryShowCachedDialog(IPublicCancellationToken cancellationToken)
    {
        // This is the path taken when what's-new readiness changes while no dialog is pending.
        if (_cachedDialog == null)
        {
            UpdateReadyStatus();
            return;
        }

        // When still blocked, the dialog stays cached and subscribed, and the next event retries.
        if (!CanShowDialog())
            return;
        if (_isDialogShown)
            return;
        // Detaches the retry events before the await, so navigation raised by the dialog itself
        // does not restart the operation.
        UnsubscribeFromEvents();
        _isDialogShown = true;
        await _dialogService.ShowMessageBoxAsync(_cachedDialog.Title, _cachedDialog.Content, _cachedDialog.Button);
        _isDialogShown = false;
        // The cache is cleared only after the box closes. Readiness therefore stays false for the
        // whole time the dialog is visible.
        _cachedDialog = null;
        UpdateReadyStatus();
    }

    /// <summary>
    /// This differs from readiness: broker suspension and pending confirmation block showing a
    /// dialog but do not affect IsReady.
    /// </summary>
    private bool CanShowDialog()
        => !_brokerIsSuspendedProvider.IsCurrentBrokerSuspended()
        && _whatsNewService.IsReady
        && !_firstAvailableAccountLoggedInService.NeedsConfirmation 
        && !_backStackInformationService.ContainsAnyAssignableType(typeof(IAuthenticationViewModelBase));

    /// <summary>
    /// Readiness also needs a navigatable top view model and no pending dialog, which CanShowDialog
    /// does not check.
    /// </summary>
    private void UpdateReadyStatus()
        => IsReady =
            _whatsNewService.IsReady
            && _topViewModelService.TypeOfNavigatableViewModel != null
            && !_backStackInformationService.ContainsAnyAssignableType(typeof(IAuthenticationViewModelBase))
            && _cachedDialog == null;

    private record DialogInfo(string Title, string Content, string Button);

    /// <summary>
    /// Detaches every handler this class attached, including any retry events still pending, then
    /// disposes the operation.
    /// </summary>
    public new void Dispose()
    {
        UnsubscribeFromEvents();
        _topViewModelService.TypeOfNavigatableViewModelChanged -= UpdateReadyStatus;
        _whatsNewService.IsReadyChanged -= TryShowCachedDialog;
        _tryShowDialogsAsyncOperation.Dispose();
    }
}
