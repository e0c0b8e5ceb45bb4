/*
 * Drives the sign-in form. Email and password live in thread-safe fields whose change handlers
 * refresh the login command, and every email change is also written back to the memento service.
 * Login validates first, records an analytic event and then runs the credential login as a
 * request. The forgot-password flow sends a reset request while IsBusy blocks both commands, then
 * turns the result into a message box. Commands and fields are created in the constructor and
 * disposed here before the base.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId;
using Mobile.Domain.CId.ThirdPartyAuthentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Invite;
using Mobile.Domain.Localization;
using Mobile.Domain.MaintenanceMode;
using Mobile.Domain.Promises;
using Mobile.Domain.Trading;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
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

namespace Mobile.ViewModels.CId;

/// <summary>
/// The sign-in screen: email or id and password, keep-me-logged-in, the social logins of the base, the way to
/// sign-up and to a password reset. The entered email is kept in the memento and shown again next time.
/// </summary>
[Export(InstanceKind.PerDependency)]
public class CIdLoginViewModel : CIdAuthenticationViewModelBase, ILoginViewModel, IPageViewModelWithoutBackStack, IPageViewModelWithoutTradeTabsBelow
{
    /// <summary>
    /// The same service is passed to the base. It supplies the email shown on start and receives
    /// every edit to it.
    /// </summary>
    private readonly ICIdAuthenticationViewModelMementoService _cIdAuthenticationViewModelMementoService;
    private readonly IThreadSafeField<string> _emailOrCtid;
    private readonly IForgotCIdPasswordService _forgotCIdPasswordService;
    private readonly IThreadSafeField<string> _password;

    public CIdLoginViewModel(
        IConnectionManager connectionManager,
        IFullScreenProgressService fullScreenProgressService,
        IDialogService dialogService,
        Func<ITroubleshootingClickCommand> troubleshootingClickCommandFactory,
        ICIdAuthenticationViewModelMementoService cIdAuthenticationViewModelMementoService,
        IThirdPartyAuthenticationService thirdPartyAuthenticationService,
        INavigationService navigationService,
        IMaintenanceModeInfoService maintenanceModeInfoService,
        IForgotCIdPasswordService forgotCIdPasswordService,
        Lazy<IAnalyticService> lazyAnalyticService,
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
        CIdLoginViewModelValidator.Instance,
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
        _cIdAuthenticationViewModelMementoService = cIdAuthenticationViewModelMementoService;
        _forgotCIdPasswordService = forgotCIdPasswordService;
        // The email handler also stores the value in the memento. The password handler only
        // refreshes the login command, so the password is not written to the memento.
        _emailOrCtid = ThreadSafeFields.CreateMutable<string>(this, OnEmailChanged);
        _password = ThreadSafeFields.CreateMutable<string>(this, OnEditablePropertyChanged);

        ProductName = buildConfiguration.ProductName;

        // Login can run only when the view model is not busy and CanLoginWithPpEula allows it.
        // Email and password are not part of this check; Login validates them when it runs.
        LoginCommand = new MobileRelayCommand(Login, CalculateLoginCommandCanExecute);
        ShowHubCreateAccountViewCommand = new MobileRelayCommand(ShowCreateAccountView);
        // Disabled while busy, which also covers the forgot-password request this command starts
        // itself.
        ForgotPasswordCommand = new MobileRelayCommand(ForgotPassword, () => !IsBusy);
        // The stored e-mail is set once the login command exists: its change handler refreshes the command.
        _emailOrCtid.Set(cIdAuthenticationViewModelMementoService.EmailOrCtid);
    }

    public string ProductName { get; }

    public IMobileCommand LoginCommand { get; }

    public IMobileCommand ShowHubCreateAccountViewCommand { get; }

    public IMobileCommand ForgotPasswordCommand { get; }

    public string EmailOrCtid
    {
        get => _emailOrCtid.Get();
        set => _emailOrCtid.Set(value);
    }

    public string Password
    {
        get => _password.Get();
        set => _password.Set(value);
    }

    public override string AnalyticScreenId => "SignIn";

    /// <summary>
    /// EULA acceptance feeds CalculateLoginCommandCanExecute, so the command has to re-query it.
    /// </summary>
    protected override void OnEuLaAcceptedChanged()
    {
        LoginCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Both commands test IsBusy, so each is re-queried after the base has handled the change.
    /// </summary>
    protected override void OnIsBusyChanged()
    {
        base.OnIsBusyChanged();
        LoginCommand.RaiseCanExecuteChanged();
        ForgotPasswordCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// The base's reset password action reuses the same flow as the forgot password command.
    /// </summary>
    protected override void OnResetPasswordClicked()
    {
        ForgotPassword();
    }

    private bool CalculateLoginCommandCanExecute() => !IsBusy && CanLoginWithPpEula();

    /// <summary>
    /// Writes every change to the memento, which the constructor reads to prefill the field.
    /// </summary>
    private void OnEmailChanged(string latestValue)
    {
        _cIdAuthenticationViewModelMementoService.EmailOrCtid = EmailOrCtid;
        OnEditablePropertyChanged();
    }

    private void OnEditablePropertyChanged()
    {
        LoginCommand.RaiseCanExecuteChanged();
    }

    private async void Login()
    {
        // Runs the validator given to the base. On any error the method stops before tracking or
        // connecting, so a failed validation sends nothing.
        RefreshErrors();

        if (HasErrors)
        {
            return;
        }

        // Tracked before the request, so it counts attempts whatever the outcome of the login.
        LazyAnalyticService.Value.Track(new SignInClickedAnalyticEvent(CIdAccountRegistrationMethod.EmailOrPhonePassword, GetMobileInputShownEventValue()));
        // The entered credentials and the keep-me-logged-in choice go to the connection manager as
        // one request.
        await this.ExecuteRequestAsync(() => ConnectionManager.LoginToCIdWithCredentials(EmailOrCtid, Password, IsKeepMeLoggedInSelected));
    }

    private async void ForgotPassword()
    {
        // With no email there is nowhere to send the link, so a dialog asks for one and no request
        // is made.
        if (string.IsNullOrEmpty(EmailOrCtid))
        {
            await DialogService.ShowDialogAsync(MobileStrings.ResetPassword, MobileStrings.PleaseEnterYourEmailToResetYourPassword, MobileStrings.OK);
            return;
        }

        // IsBusy brackets the request and disables both commands while it runs. The request passes
        // PublicCancellationToken.None, so nothing here cancels it.
        IsBusy = true;
        var result = await _forgotCIdPasswordService.SendForgotPasswordRequestAsync(EmailOrCtid, PublicCancellationToken.None);
        IsBusy = false;

        // The answer is shown as the reset password page shows it.
        if (result.Succeed)
        {
            await DialogService.ShowMessageBoxAsync(MobileStrings.LinkSent, MobileStrings.LcgResetPasswordView_PasswordResetLinkHasBeenSentToYourEmail, MobileStrings.OK);
            return;
        }

        // Connection and technical errors get fixed localized texts. Any other code shows the
        // result's error description, or empty text if there is none.
        switch (result.ErrorCode)
        {
            case ErrorCode.ConnectionError:
                await DialogService.ShowMessageBoxAsync(MobileStrings.ConnectionError, MobileStrings.ConnectionErrorWithSuggestion, MobileStrings.OK);
                break;
            case ErrorCode.TechnicalError:
                await DialogService.ShowMessageBoxAsync(MobileStrings.TechnicalError, MobileStrings.TechnicalErrorCode4Description, MobileStrings.OK);
                break;
            default:
                await DialogService.ShowMessageBoxAsync(MobileStrings.Error, result.Error?.Description ?? string.Empty, MobileStrings.OK);
                break;
        }
    }

    private void ShowCreateAccountView()
    {
        // Switches to the sign-up screen by setting the back stack to the create-account view
        // model type.
        NavigationService.SetBackStack(typeof(CIdCreateAccountViewModel));
    }

    public override void Dispose()
    {
        // Disposes the three commands and both fields it created, then lets the base release the
        // rest.
        LoginCommand.Dispose();
        ShowHubCreateAccountViewCommand.Dispose();
        ForgotPasswordCommand.Dispose();
        _emailOrCtid.Dispose();
        _password.Dispose();
        base.Dispose();
    }
}
