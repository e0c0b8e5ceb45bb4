/*
 * Runs a login request behind a full-screen loader, then either navigates into the app or shows a
 * dialog for the error. ExecuteRequestAsync sets IsBusy, stores the loader in ProgressItem, awaits
 * the request, stops the loader and passes any non-null result to HandleLoginResult. ProgressItem
 * is the state that links these steps. A maintenance-mode event or Dispose disposes and clears it,
 * and HandleLoginResult then drops the pending result. Subclasses can hook OnIsBusyChanged and
 * OnCIdAuthenticationFailed.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Invite;
using Mobile.Domain.MaintenanceMode;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Controls.ActionBar;
using Mobile.ViewModels.Controls.SelectLanguageControl;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Progress;
using Mobile.ViewModels.TestTools.TroubleshootingClickCommand;
using Mobile.ViewModels.Validation;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.ViewModels.CId;

using LocalizedStrings = Mobile.LocalizedStrings.MobileStrings;

public abstract class AuthenticationViewModelBase : ViewModelWithValidation, IAuthenticationViewModelBase
{
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly IMaintenanceModeInfoService _maintenanceModeInfoService;
    private readonly IShowPartnerTabOnAttributionStatusProvider _showPartnerTabOnAttributionStatusProvider;
    private readonly IStartupBackStackConfigurationFactory _startupBackStackConfigurationFactory;
    private readonly IStartupLinkProvider _startupLinkProvider;
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AuthenticationViewModelBase));
    private bool _isBusy;
    protected readonly IDialogService DialogService;
    protected readonly IFullScreenProgressService FullScreenProgressService;
    /// <summary>
    /// Set by ExecuteRequestAsync and cleared only by TryStopProgress. A null value tells
    /// HandleLoginResult that the pending result must be ignored.
    /// </summary>
    protected IProgressItem? ProgressItem;

    protected AuthenticationViewModelBase(IAbstractValidator validator, IFullScreenProgressService fullScreenProgressService,
        IDialogService dialogService, Func<ITroubleshootingClickCommand> troubleshootingClickCommandFactory,
        INavigationService navigationService, IMaintenanceModeInfoService maintenanceModeInfoService, Func<ISelectLanguageControlViewModel> selectLanguageControlViewModelFactory,
        IStartupBackStackConfigurationFactory startupBackStackConfigurationFactory,
        IStartupLinkProvider startupLinkProvider,
        IValidationAdapterFactory validationAdapterFactory, IBuildConfiguration buildConfiguration, IShowPartnerTabOnAttributionStatusProvider showPartnerTabOnAttributionStatusProvider) :
        base(validator, validationAdapterFactory, ValidationMode.OnPropertyChanged)
    {
        NavigationService = navigationService;
        _maintenanceModeInfoService = maintenanceModeInfoService;
        _startupBackStackConfigurationFactory = startupBackStackConfigurationFactory;
        _startupLinkProvider = startupLinkProvider;
        _buildConfiguration = buildConfiguration;
        _showPartnerTabOnAttributionStatusProvider = showPartnerTabOnAttributionStatusProvider;
        FullScreenProgressService = fullScreenProgressService;
        DialogService = dialogService;
        SelectLanguageControlViewModel = selectLanguageControlViewModelFactory();
        TroubleshootingClickCommand = troubleshootingClickCommandFactory();

        // Subscribed for the object's lifetime. Dispose removes the handler, so the service no
        // longer calls into this view model.
        _maintenanceModeInfoService.MaintenanceModeChanged += OnMaintenanceModeChanged;
    }
    public ISelectLanguageControlViewModel SelectLanguageControlViewModel { get; }
    protected INavigationService NavigationService { get; }

    protected bool IsBusy
    {
        get => _isBusy;
        set
        {
            // Assigning the same value returns early, so OnIsBusyChanged runs only on a real
            // change, such as false to true.
            if (_isBusy == value) return;

            _isBusy = value;

            OnIsBusyChanged();
        }
    }

    public ITroubleshootingClickCommand TroubleshootingClickCommand { get; }
    /// <summary>
    /// Not virtual, so every derived screen reports an empty title.
    /// </summary>
    public string Title => string.Empty;
    public abstract string AnalyticScreenId { get; }

    private void OnMaintenanceModeChanged(Mobile.Domain.MaintenanceMode.MaintenanceMode maintenanceMode)
    {
        // Only a switch into maintenance mode matters; leaving it is ignored. Stopping progress
        // here also nulls ProgressItem, so a login answer that arrives later is dropped by
        // HandleLoginResult instead of navigating.
        if (maintenanceMode.IsMaintenanceMode)
        {
            TryStopProgress();
        }
    }

    protected virtual void OnIsBusyChanged()
    {
    }

    /// <summary>
    /// A caller-supplied progressItem replaces the default full-screen loader, and either one
    /// becomes ProgressItem.
    /// </summary>
    protected async Task ExecuteRequestAsync<T>(Func<Task<T?>> requestFactory, IProgressItem? progressItem = null)
        where T : CIdAuthenticationResult
    {
        IsBusy = true;
        ProgressItem = progressItem ?? FullScreenProgressService.DisplayLoader();

        // A null result, whether from the request or from the HandleCancellation wrapper, skips
        // HandleLoginResult, so neither a dialog nor navigation follows.
        var result = await requestFactory().HandleCancellation();

        // Stop leaves the field set, which keeps HandleLoginResult's null check passing. The
        // null-conditional is needed because a maintenance-mode event may have cleared the field
        // during the await.
        ProgressItem?.Stop();
        IsBusy = false;

        if (result != null)
        {
            await HandleLoginResult(result);
        }
    }

    protected virtual async Task HandleLoginResult(CIdAuthenticationResult result)
    {
        // Null here means TryStopProgress ran while the request was pending, so neither navigation
        // nor an error dialog follows.
        if (ProgressItem == null)
        {
            return;
        }

        if (result.Succeed)
        {
            // Only results that implement IIsNewlyCreatedProvider with IsNewlyCreated true flag
            // the partner tab. Other successes leave it alone.
            if (result is IIsNewlyCreatedProvider
                {
                    IsNewlyCreated: true
                })
            {
                _showPartnerTabOnAttributionStatusProvider.SetNeedToShow();
            }

            var startupLink = _startupLinkProvider.Link;
            _logger.Info("CTXM-10393. Get link " + startupLink);
            // The link is read and then reset before the back stack is built, so only one
            // successful login consumes it.
            _startupLinkProvider.ResetLink();

            var backStackConfiguration =
                await _startupBackStackConfigurationFactory.CreateAsync(startupLink, PublicCancellationToken.None);
            // An empty back stack built from the link is replaced by the initial one, so
            // navigation is not handed that empty stack.
            if (backStackConfiguration.BackStack.IsEmpty())
            {
                _logger.Info($"BackStack is empty, create initial backstack");
                backStackConfiguration = _startupBackStackConfigurationFactory.CreateInitialBackStack();
            }

            NavigationService.SetBackStack(backStackConfiguration);

            return;
        }

        // VersionMismatchError produces no dialog here. Every other failure goes to
        // ShowLoginError.
        if (result.Error is not VersionMismatchError)
        {
            await ShowLoginError(result);
        }
    }

    private Task ShowErrorMessageBoxAsync(Error? error)
    {
        return DialogService.ShowMessageBoxAsync(LocalizedStrings.Error, error.Description, LocalizedStrings.OK);
    }

    private Task ShowLoginError(CIdAuthenticationResult authenticationResult)
    {
        // When Error is null, the ?. chain yields null, and ToStringOrNullValue writes the given
        // placeholder instead.
        _logger.Info("ShowLoginError. Error code: " + authenticationResult.Error?.ErrorCode.ToStringOrNullValue("<NULL>") + " Description: " + authenticationResult.Error?.Description.ToStringOrNullValue("<NULL>"));

        // Cases are matched by error type, top to bottom. CIdAuthenticationFailedError goes
        // through the virtual OnCIdAuthenticationFailed, so a subclass can change only that
        // dialog. Any unmatched type shows its own Description.
        switch (authenticationResult.Error)
        {
            case CIdAuthenticationOAuthNewClientError:
                return DialogService.ShowMessageBoxAsync(LocalizedStrings.Info, string.Format(LocalizedStrings.SetYourEmailText, LocalizedStrings.HubAuthentication_cTrader_ID), LocalizedStrings.OK);
            case CIdAuthenticationEmailBlacklistedError:
                return DialogService.ShowMessageBoxAsync(LocalizedStrings.AuthorizationError, string.Format(LocalizedStrings.HiddenEmailNotAllowedText, _buildConfiguration.ProductName), LocalizedStrings.OK);
            case CIdAuthenticationFailedError cIdAuthenticationError:
                return OnCIdAuthenticationFailed(cIdAuthenticationError);
            case CIdAuthenticationUnknownError:
                return DialogService.ShowMessageBoxAsync(LocalizedStrings.TechnicalError, LocalizedStrings.TechnicalErrorCode4Description, LocalizedStrings.OK);
            default:
                return ShowErrorMessageBoxAsync(authenticationResult.Error);
        }
    }

    protected virtual Task OnCIdAuthenticationFailed(CIdAuthenticationFailedError error)
    {
        return ShowErrorMessageBoxAsync(error);
    }

    private void TryStopProgress()
    {
        // Dispose, not Stop, is used here, and the field is nulled. This both removes the loader
        // and marks any result still in flight as abandoned.
        ProgressItem?.Dispose();
        ProgressItem = null;
    }

    public override void Dispose()
    {
        // Unsubscribes before stopping progress, then disposes the command and language control
        // this object created through the constructor's factories.
        _maintenanceModeInfoService.MaintenanceModeChanged -= OnMaintenanceModeChanged;

        TryStopProgress();

        TroubleshootingClickCommand.Dispose();
        SelectLanguageControlViewModel.Dispose();

        base.Dispose();
    }
}
