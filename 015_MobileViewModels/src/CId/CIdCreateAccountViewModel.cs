/*
 * View model for the sign-up screen, created per dependency and built on the main thread. The
 * email and password are kept in thread-safe fields, and their change callbacks re-query
 * SignUpCommand. Email edits are also copied into the memento service. SignUp checks validation,
 * stores EmailOrPhonePassword as the registration method, tracks the click and sends the sign-up
 * request through ExecuteRequestAsync. The social click hooks from the base only track analytics
 * with their method.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.ThirdPartyAuthentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Invite;
using Mobile.Domain.Localization;
using Mobile.Domain.MaintenanceMode;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.CId.WebView;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.SelectLanguageControl;
using Mobile.ViewModels.CTraderId.MobilePasscode;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Progress;
using Mobile.ViewModels.TestTools.TroubleshootingClickCommand;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.CId;

[Export(InstanceKind.PerDependency)]
public class CIdCreateAccountViewModel : CIdAuthenticationViewModelBase, IPageViewModelWithoutBackStack, IPageViewModelWithoutTradeTabsBelow, IPageViewModelShownInCurrentApp
{
    private readonly ICIdAuthenticationViewModelMementoService _cIdAuthenticationViewModelMementoService;
    private readonly ICurrentRegistrationMethodService _currentRegistrationMethodService;
    private readonly IThreadSafeField<string> _emailOrCTraderId;
    private readonly IThreadSafeField<string> _password;

    /// <summary>
    /// The validator factory is called once here, so each instance gets its own validator.
    /// </summary>
    public CIdCreateAccountViewModel(
        Func<ICIdCreateAccountViewModelValidator> createAccountViewModelValidatorFactory,
        IRegistrationScreenOpenedPersistService registrationScreenOpenedPersistService,
        IConnectionManager connectionManager,
        IFullScreenProgressService fullScreenProgressService,
        IDialogService dialogService,
        IBrowserService browserService,
        Func<ITroubleshootingClickCommand> troubleshootingClickCommandFactory,
        ICIdAuthenticationViewModelMementoService cIdAuthenticationViewModelMementoService,
        IThirdPartyAuthenticationService thirdPartyAuthenticationService,
        INavigationService navigationService,
        IMaintenanceModeInfoService maintenanceModeInfoService,
        ICurrentRegistrationMethodService currentRegistrationMethodService,
        Lazy<IAnalyticService> lazyAnalyticService,
        IMainThreadDispatcher mainThreadDispatcher,
        Func<ISelectLanguageControlViewModel> selectLanguageControlViewModelFactory,
        IBuildConfiguration buildConfiguration,
        ICurrentCultureService currentCultureService,
        IPlatformKindProvider platformKindProvider,
        IStartupBackStackConfigurationFactory startupBackStackConfigurationFactory,
        IStartupLinkProvider startupLinkProvider,
        IValidationAdapterFactory validationAdapterFactory,
        Func<ISendTroubleshootingOnSpecificDeviceRotationsService> troubleshootFactory,
        IPrivacyPolicyService privacyPolicyService,
        IShowPartnerTabOnAttributionStatusProvider showPartnerTabOnAttributionStatusProvider,
        Func<IPPEulaTermsViewModel> ppEulaTermsViewModelFactory
    ) : base(
        createAccountViewModelValidatorFactory.Invoke(),
        dialogService,
        fullScreenProgressService,
        connectionManager,
        troubleshootingClickCommandFactory,
        cIdAuthenticationViewModelMementoService,
        thirdPartyAuthenticationService,
        navigationService,
        maintenanceModeInfoService,
        selectLanguageControlViewModelFactory,
        buildConfiguration,
        currentCultureService,
        lazyAnalyticService,
        platformKindProvider,
        startupBackStackConfigurationFactory,
        startupLinkProvider,
        validationAdapterFactory,
        troubleshootFactory,
        privacyPolicyService,
        showPartnerTabOnAttributionStatusProvider,
        ppEulaTermsViewModelFactory
    )
    {
        // The constructor asserts that it is running on the main thread before any state is
        // created.
        ThreadAssert.IsMain();

        _cIdAuthenticationViewModelMementoService = cIdAuthenticationViewModelMementoService;
        _currentRegistrationMethodService = currentRegistrationMethodService;
        // Email changes run OnEmailChanged, while password changes only re-query the sign-up
        // command.
        _emailOrCTraderId = ThreadSafeFields.CreateMutable<string>(this, OnEmailChanged);
        _password = ThreadSafeFields.CreateMutable<string>(this, OnEditablePropertyChanged);

        ProductName = buildConfiguration.ProductName;

        ShowCIdLogInViewCommand = new MobileRelayCommand(ShowLogInView);
        SignUpCommand = new MobileRelayCommand(SignUp, CalculateSignUpCommandCanExecute);
        // Creating this view model marks the registration screen as already opened.
        registrationScreenOpenedPersistService.IsFirstOpening = false;
    }

    public string ProductName { get; }

    public IMobileCommand ShowCIdLogInViewCommand { get; }

    public IMobileCommand SignUpCommand { get; }

    public string EmailOrCTraderId
    {
        get => _emailOrCTraderId.Get();
        set => _emailOrCTraderId.Set(value);
    }

    public string Password
    {
        get => _password.Get();
        set => _password.Set(value);
    }

    /// <summary>
    /// This is the screen id reported to analytics for this view.
    /// </summary>
    public override string AnalyticScreenId => "SignUp";

    protected override void OnEuLaAcceptedChanged()
    {
        SignUpCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// The command is disabled while busy. Otherwise it follows the EULA rule: allowed when the
    /// terms are not shown, and only once accepted when they are.
    /// </summary>
    private bool CalculateSignUpCommandCanExecute()
    {
        if (IsBusy)
        {
            return false;
        }

        return CanLoginWithPpEula();
    }

    private void OnEmailChanged(string latestValue)
    {
        // The current property is stored rather than the callback argument, so each edit is
        // written to the persisted memento.
        _cIdAuthenticationViewModelMementoService.EmailOrCtid = EmailOrCTraderId;
        OnEditablePropertyChanged();
    }

    /// <summary>
    /// Any edit re-queries the command. This matters when CanExecute reads the EULA state.
    /// </summary>
    private void OnEditablePropertyChanged()
    {
        SignUpCommand.RaiseCanExecuteChanged();
    }

    protected override void OnIsBusyChanged()
    {
        base.OnIsBusyChanged();
        SignUpCommand.RaiseCanExecuteChanged();
    }

    private async void SignUp()
    {
        // Errors are refreshed first, so HasErrors reflects the current email and password and not
        // stale validation.
        RefreshErrors();

        if (HasErrors)
        {
            return;
        }

        // The method is stored before the request, so the registration observer reports
        // EmailOrPhonePassword when the first authentication event arrives.
        _currentRegistrationMethodService.RegistrationMethod = CIdAccountRegistrationMethod.EmailOrPhonePassword;
        LazyAnalyticService.Value.Track(new SignUpClickedAnalyticEvent(CIdAccountRegistrationMethod.EmailOrPhonePassword, GetMobileInputShownEventValue()));
        await this.ExecuteRequestAsync(() => ConnectionManager.SignUpToCId(EmailOrCTraderId, Password, true));
    }

    protected virtual void ShowLogInView()
    {
        // Navigating to login replaces the back stack with the login view model.
        NavigationService.SetBackStack(typeof(CIdLoginViewModel));
    }

    /// <summary>
    /// These overrides only track the click. They do not change the stored registration method.
    /// </summary>
    protected override void OnLoginWithFacebookClicked()
    {
        LazyAnalyticService.Value.Track(new SignUpClickedAnalyticEvent(CIdAccountRegistrationMethod.Facebook, GetMobileInputShownEventValue()));
    }

    protected override void OnLoginWithGoogleClicked()
    {
        LazyAnalyticService.Value.Track(new SignUpClickedAnalyticEvent(CIdAccountRegistrationMethod.Google, GetMobileInputShownEventValue()));
    }

    protected override void OnLoginWithAppleSignInClicked()
    {
        LazyAnalyticService.Value.Track(new SignUpClickedAnalyticEvent(CIdAccountRegistrationMethod.Apple, GetMobileInputShownEventValue()));
    }

    /// <summary>
    /// The commands and fields created here are disposed first, then the base tears down the shared
    /// ones.
    /// </summary>
    public override void Dispose()
    {
        ShowCIdLogInViewCommand.Dispose();
        SignUpCommand.Dispose();
        _emailOrCTraderId.Dispose();
        _password.Dispose();
        base.Dispose();
    }
}
