/*
 * Shared base for the CId sign-in and sign-up screens. It creates the Google, Facebook and Apple
 * login commands. Each command calls a subclass hook, sets IsBusy, shows a full-screen loader and
 * awaits the third-party service with the keep-me-logged-in flag. Results that are not
 * cancellations go to HandleLoginResult, which records a successful login in the memento service
 * before the base class handles it. Subclasses add behaviour through the empty virtual click,
 * reset-password and EULA-change methods. Dispose detaches the culture listener and the EULA
 * handler and disposes the commands and helpers it created.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.ThirdPartyAuthentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Invite;
using Mobile.Domain.Localization;
using Mobile.Domain.MaintenanceMode;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.CId.WebView;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.SelectLanguageControl;
using Mobile.ViewModels.CTraderId.MobilePasscode;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Progress;
using Mobile.ViewModels.TestTools.TroubleshootingClickCommand;
using Mobile.ViewModels.Validation;
using IMobileCommand = Core.Binding.Core.IMobileCommand;

namespace Mobile.ViewModels.CId;

public abstract class CIdAuthenticationViewModelBase : AuthenticationViewModelBase, ICurrentCultureChangedListener
{
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ICIdAuthenticationViewModelMementoService _cIdAuthenticationViewModelMementoService;
    private readonly ICurrentCultureService _currentCultureService;
    /// <summary>
    /// This field is read by each social login and passed to the third-party service.
    /// </summary>
    private readonly IThreadSafeField<bool> _isKeepMeLoggedInSelected;
    private readonly ILogger _logger;
    private readonly IPrivacyPolicyService _privacyPolicyService;
    private readonly IThirdPartyAuthenticationService _thirdPartyAuthenticationService;
    private readonly ISendTroubleshootingOnSpecificDeviceRotationsService _troubleshootService;
    protected readonly IConnectionManager ConnectionManager;
    /// <summary>
    /// The analytics service is created on first use, so subclasses only pay for it when they track
    /// something.
    /// </summary>
    protected readonly Lazy<IAnalyticService> LazyAnalyticService;

    protected CIdAuthenticationViewModelBase(
        IAbstractValidator validator,
        IDialogService dialogService,
        IFullScreenProgressService fullScreenProgressService,
        IConnectionManager connectionManager,
        Func<ITroubleshootingClickCommand> troubleshootingClickCommandFactory,
        ICIdAuthenticationViewModelMementoService cIdAuthenticationViewModelMementoService,
        IThirdPartyAuthenticationService thirdPartyAuthenticationService,
        INavigationService navigationService,
        IMaintenanceModeInfoService maintenanceModeInfoService,
        Func<ISelectLanguageControlViewModel> selectLanguageControlViewModelFactory,
        IBuildConfiguration buildConfiguration,
        ICurrentCultureService currentCultureService,
        Lazy<IAnalyticService> lazyAnalyticService,
        IPlatformKindProvider platformKindProvider,
        IStartupBackStackConfigurationFactory startupBackStackConfigurationFactory,
        IStartupLinkProvider startupLinkProvider,
        IValidationAdapterFactory validationAdapterFactory,
        Func<ISendTroubleshootingOnSpecificDeviceRotationsService> troubleshootFactory,
        IPrivacyPolicyService privacyPolicyService,
        IShowPartnerTabOnAttributionStatusProvider showPartnerTabOnAttributionStatusProvider,
        Func<IPPEulaTermsViewModel> ppEulaTermsViewModelFactory
    ) : base(
        validator,
        fullScreenProgressService,
        dialogService,
        troubleshootingClickCommandFactory,
        navigationService,
        maintenanceModeInfoService,
        selectLanguageControlViewModelFactory,
        startupBackStackConfigurationFactory,
        startupLinkProvider,
        validationAdapterFactory,
        buildConfiguration,
        showPartnerTabOnAttributionStatusProvider
    )
    {
        ConnectionManager = connectionManager;
        _cIdAuthenticationViewModelMementoService = cIdAuthenticationViewModelMementoService;
        _thirdPartyAuthenticationService = thirdPartyAuthenticationService;
        _buildConfiguration = buildConfiguration;
        _currentCultureService = currentCultureService;
        LazyAnalyticService = lazyAnalyticService;
        _privacyPolicyService = privacyPolicyService;
        // Defaults to true, so third-party logins ask to keep the session unless the user clears
        // the option.
        _isKeepMeLoggedInSelected = ThreadSafeFields.CreateMutable<bool>(this, true);

        // The social commands can run only while IsBusy is false, and OnIsBusyChanged re-queries
        // them. The privacy policy command has no condition, so it stays usable while busy.
        LoginWithGoogleCommand = new MobileRelayCommand(LoginWithGoogleAccount, IsNotBusy);
        LoginWithFacebookCommand = new MobileRelayCommand(LoginWithFacebook, IsNotBusy);
        LoginWithAppleCommand = new MobileRelayCommand(LoginWithApple, IsNotBusy);
        ShowPrivacyPolicyCommand = new MobileRelayCommand(ShowPrivacyPolicy);

        // The logger is named after the runtime type, so each subclass logs under its own name.
        _logger = LoggerFactory.GetClassLogger(GetType().Name);

        IsGoogleAuthEnabled = buildConfiguration.IsGoogleAuthEnabled;
        IsFacebookAuthEnabled = buildConfiguration.IsFacebookAuthEnabled;
        // Apple sign-in depends only on the platform version, not on the build configuration.
        IsAppleAuthEnabled = platformKindProvider.IsIos13OrAbove;
        // Example: on Android with Facebook enabled and Google disabled this is true. On iOS below
        // 13 with both enabled it is false, because neither platform condition holds.
        IsSocialAuthEnabled = (platformKindProvider.IsAndroid || platformKindProvider.IsIos13OrAbove)
                              && (IsGoogleAuthEnabled || IsFacebookAuthEnabled);

        // This listener is registered here and removed in Dispose.
        _currentCultureService.CurrentCultureChangedEvent.AddListener(this, true);
        _troubleshootService = troubleshootFactory();

        // When the flag is off, PpEulaTermsViewModel stays null. CanLoginWithPpEula and Dispose
        // both allow for that.
        if (buildConfiguration.ShowPPEulaTermsOnStartScreens)
        {
            PpEulaTermsViewModel = ppEulaTermsViewModelFactory();
            PpEulaTermsViewModel.AcceptedChanged += OnEuLaAcceptedChanged;
        }
    }

    public IPPEulaTermsViewModel PpEulaTermsViewModel { get; }

    public IMobileCommand LoginWithGoogleCommand { get; }

    public IMobileCommand LoginWithFacebookCommand { get; }

    public IMobileCommand LoginWithAppleCommand { get; }

    public MobileRelayCommand ShowPrivacyPolicyCommand { get; }

    public bool IsSocialAuthEnabled { get; }

    public bool IsGoogleAuthEnabled { get; }

    public bool IsFacebookAuthEnabled { get; }

    public bool IsAppleAuthEnabled { get; }

    public bool IsKeepMeLoggedInSelected
    {
        get => _isKeepMeLoggedInSelected.Get();
        set => _isKeepMeLoggedInSelected.Set(value);
    }

    /// <summary>
    /// This is true only when the configuration is the Droid type and its flag is set. Any other
    /// configuration type gives false.
    /// </summary>
    public bool IsPrivacyPolicyLinkVisible => _buildConfiguration is IDroidBuildConfiguration { ShowPrivacyPolicyOnStartScreens: true };

    void ICurrentCultureChangedListener.OnCurrentCultureChanged()
    {
        // Errors are updated again on a culture change, so their text can follow the new language.
        UpdateErrors();
    }

    protected virtual void OnEuLaAcceptedChanged()
    {
    }

    /// <summary>
    /// With the EULA flag off this always allows login. With the flag on it allows login only when
    /// the terms view model exists and is accepted, and a missing view model counts as not
    /// accepted.
    /// </summary>
    protected virtual bool CanLoginWithPpEula()
    {
        if (!_buildConfiguration.ShowPPEulaTermsOnStartScreens)
        {
            return true;
        }

        return PpEulaTermsViewModel?.IsAccepted ?? false;
    }

    /// <summary>
    /// Busy changes flip the social commands' CanExecute, so each command is re-queried after the
    /// base handling.
    /// </summary>
    protected override void OnIsBusyChanged()
    {
        base.OnIsBusyChanged();
        LoginWithGoogleCommand.RaiseCanExecuteChanged();
        LoginWithFacebookCommand.RaiseCanExecuteChanged();
        LoginWithAppleCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// The subclass hook runs before IsBusy is set, so analytics record the click even if the login
    /// later fails or is cancelled.
    /// </summary>
    private async void LoginWithFacebook()
    {
        _logger.Info(nameof(LoginWithFacebook));
        OnLoginWithFacebookClicked();

        // IsBusy is set before the loader is shown, so repeat taps are blocked for the whole
        // request.
        IsBusy = true;
        ProgressItem = FullScreenProgressService.DisplayLoader();

        _logger.Info($"Begin await {nameof(_thirdPartyAuthenticationService.LoginWithFacebookAsync)}");
        var cIdAuthenticationResult = await _thirdPartyAuthenticationService.LoginWithFacebookAsync(IsKeepMeLoggedInSelected);
        _logger.Info($"End await {nameof(_thirdPartyAuthenticationService.LoginWithFacebookAsync)}");
        // The loader is stopped before the result is handled.
        ProgressItem?.Stop();

        // On cancellation nothing is handled or shown, and only IsBusy is reset.
        var isRequestCanceled = cIdAuthenticationResult.Error is RequestCanceledError;
        if (!isRequestCanceled)
        {
            await HandleLoginResult(cIdAuthenticationResult);
        }

        // IsBusy is cleared only after HandleLoginResult has finished, so the commands stay
        // disabled while the result is processed.
        IsBusy = false;
    }

    private async void LoginWithApple()
    {
        _logger.Info(nameof(LoginWithApple));
        OnLoginWithAppleSignInClicked();

        IsBusy = true;
        ProgressItem = FullScreenProgressService.DisplayLoader();

        _logger.Info("Begin await LoginWithAppleAsync");
        var cIdAuthenticationResult = await _thirdPartyAuthenticationService.LoginWithAppleAccountAsync(IsKeepMeLoggedInSelected);
        _logger.Info("End await LoginWithAppleAsync");
        ProgressItem?.Stop();

        var isRequestCanceled = cIdAuthenticationResult.Error is RequestCanceledError;
        if (!isRequestCanceled)
        {
            await HandleLoginResult(cIdAuthenticationResult);
        }

        IsBusy = false;
    }

    private bool IsNotBusy()
    {
        return !IsBusy;
    }

    private async void LoginWithGoogleAccount()
    {
        OnLoginWithGoogleClicked();

        IsBusy = true;
        ProgressItem = FullScreenProgressService.DisplayLoader();
        var cIdAuthenticationResult = await _thirdPartyAuthenticationService.LoginWithGoogleAccountAsync(IsKeepMeLoggedInSelected);
        ProgressItem?.Stop();

        var isRequestCanceled = cIdAuthenticationResult.Error is RequestCanceledError;
        if (!isRequestCanceled)
        {
            await HandleLoginResult(cIdAuthenticationResult);
        }

        IsBusy = false;
    }

    /// <summary>
    /// Positive is the Reset Password button. Try Again, or any other result, just returns and
    /// leaves the user on the screen.
    /// </summary>
    protected override async Task OnCIdAuthenticationFailed(CIdAuthenticationFailedError cIdAuthenticationFailedError)
    {
        var dialogResult = await DialogService.ShowDialogAsync(
            MobileStrings.Error,
            MobileStrings.HubLoginView_IncorrectCredentialsPleaseTryAgainOrResetPassword,
            MobileStrings.ResetPassword,
            MobileStrings.TryAgain
        );

        var isResetPasswordClicked = dialogResult.SucceededWith(DialogButton.Positive);
        if (isResetPasswordClicked)
        {
            OnResetPasswordClicked();
        }
    }

    /// <summary>
    /// Only a successful result sets WasLoggedIn. Failures leave the stored flag unchanged, and the
    /// base handling runs in both cases.
    /// </summary>
    protected override Task HandleLoginResult(CIdAuthenticationResult result)
    {
        if (result.Succeed)
        {
            _cIdAuthenticationViewModelMementoService.WasLoggedIn = true;
        }

        return base.HandleLoginResult(result);
    }

    /// <summary>
    /// The empty hooks below let subclasses add click tracking or reset-password navigation.
    /// </summary>
    protected virtual void OnLoginWithFacebookClicked()
    {
    }

    protected virtual void OnLoginWithGoogleClicked()
    {
    }

    protected virtual void OnLoginWithAppleSignInClicked()
    {
    }

    protected virtual void OnResetPasswordClicked()
    {
    }

    /// <summary>
    /// This always returns the string "false" and is used as a value in sign-up analytics events.
    /// </summary>
    protected string GetMobileInputShownEventValue()
    {
        return "false";
    }

    private void ShowPrivacyPolicy()
    {
        _privacyPolicyService.ShowPrivacyPolicyWebView();
    }

    /// <summary>
    /// Listeners are removed and owned objects disposed before the base Dispose runs.
    /// </summary>
    public override void Dispose()
    {
        _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);
        _isKeepMeLoggedInSelected.Dispose();
        LoginWithFacebookCommand.Dispose();
        LoginWithGoogleCommand.Dispose();
        LoginWithAppleCommand.Dispose();
        ShowPrivacyPolicyCommand.Dispose();
        _troubleshootService.Dispose();

        // The terms view model exists only when the EULA flag was set at construction.
        if (PpEulaTermsViewModel != null)
        {
            PpEulaTermsViewModel.AcceptedChanged -= OnEuLaAcceptedChanged;
            PpEulaTermsViewModel.Dispose();
        }

        base.Dispose();
    }
}
