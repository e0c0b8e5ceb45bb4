/*
 * Opens the demo account creation flow chosen by the build and GUI settings. With broker OAuth
 * enabled, it fetches an OAuth creation URL and shows it in the OAuth browser; if the access token
 * is invalid, it asks the user to log in again. Otherwise the demo settings section decides
 * between pushing the in-app creation page and opening a creation web page, either inside the app
 * or externally. The two query properties report that same choice and whether extra demo accounts
 * are allowed. Apart from the OAuth web-page answer, they return false while the relevant section
 * is not ready.
 */
using Core.Container;
using Core.Mapper;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Configurations;
using Mobile.Domain.GuiSettings;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.CreateAccount.Demo.ELRONEX;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using System;
using System.Threading.Tasks;
using Core.GuiSettings.Model;
using Core.GuiSettings.Model.AccountCreation;
using Mobile.Domain.CId.ELRONEX;

namespace Mobile.ViewModels.CreateAccount.Demo;

public sealed class OpenDemoAccountPageService : ReadyStatusWrapper, IOpenDemoAccountPageService
{
    private readonly IAddParametersToUrlServiceIfNeeded _addParametersToUrlServiceIfNeeded;
    private readonly IAnalyticService _analyticService;
    private readonly IAskUserForReloginService _askUserForReloginService;
    private readonly IGuiSettings<BrokerOAuthSettingsSection> _brokerOAuthSettings;
    private readonly IBrowserService _browserService;
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ICIdOAuthUrlService _cIdUrlService;
    private readonly IGuiSettings<CreateDemoAccountSettingsSection> _createDemoAccountSettings;
    private readonly IDialogService _dialogService;
    private readonly INavigationService _navigationService;
    private readonly IOAuthBrowserService _oAuthBrowserService;

    public OpenDemoAccountPageService(
        IBuildConfiguration buildConfiguration,
        IGuiSettings<CreateDemoAccountSettingsSection> createDemoAccountSettings,
        IBrowserService browserService,
        INavigationService navigationService,
        IAddParametersToUrlServiceIfNeeded addParametersToUrlServiceIfNeeded,
        ICIdOAuthUrlService cIdUrlService,
        IDialogService dialogService,
        IAnalyticService analyticService,
        IGuiSettings<BrokerOAuthSettingsSection> brokerOAuthSettings,
        IAskUserForReloginService askUserForReloginService,
        IOAuthBrowserService oAuthBrowserService) : base(createDemoAccountSettings, brokerOAuthSettings)
    {
        _buildConfiguration = buildConfiguration;
        _createDemoAccountSettings = createDemoAccountSettings;
        _browserService = browserService;
        _navigationService = navigationService;
        _analyticService = analyticService;
        _brokerOAuthSettings = brokerOAuthSettings;
        _askUserForReloginService = askUserForReloginService;
        _oAuthBrowserService = oAuthBrowserService;

        _addParametersToUrlServiceIfNeeded = addParametersToUrlServiceIfNeeded;
        _cIdUrlService = cIdUrlService;
        _dialogService = dialogService;
    }

    public async Task ShowOpenDemoAccountPage()
    {
        if (_buildConfiguration.IsBrokerOAuthEnabled)
        {
            // The OAuth flow gets no cancellation source here, so it runs until the URL request
            // completes.
            await ShowBrokerOAuthWebView(PublicCancellationToken.None);
        }
        else
        {
            switch (_createDemoAccountSettings.Section.DemoAccountCreationMethod)
            {
                case AccountCreationMethod.Inapp:
                    // In-app creation pushes the page model and records that the account window
                    // opened.
                    _navigationService.Push(typeof(CreateDemoAccountViewModel));
                    _analyticService.Track(new AccountWindowOpenedAnalyticEvent());
                    break;
                case AccountCreationMethod.Webpage:
                {
                    // A missing creation URL ends the call without opening anything or showing a
                    // message.
                    if (_createDemoAccountSettings.Section.CreateAccountUrl is not { } createAccountUrl)
                    {
                        return;
                    }
                
                    // Auth token and theme parameters are added before either browser opens the
                    // URL.
                    createAccountUrl = _addParametersToUrlServiceIfNeeded.AddAuthTokenAndThemeParameters(createAccountUrl);
                    // The build configuration, not the GUI settings, picks the browser. The
                    // internal browser is titled with the localized create-account string; the
                    // external browser is the only branch that is awaited.
                    if (_buildConfiguration.DemoAccountCreationBrowserBehavior == AccountCreationBrowserBehavior.Internal)
                    {
                        _browserService.OpenBrowser(createAccountUrl, MobileStrings.CreateAccount);
                    }
                    else
                    {
                        await _browserService.OpenExternalBrowser(createAccountUrl);
                    }

                    break;
                }

                // Any other creation method throws, so a new enum member needs a case here.
                default: throw new ArgumentOutOfRangeException();
            }
        }
    }

    public bool CreateAccountTabOpensWebPage
    {
        get
        {
            // OAuth builds always report a web page, even before any settings are ready.
            if (_buildConfiguration.IsBrokerOAuthEnabled)
            {
                return true;
            }

            return _createDemoAccountSettings.IsReady && _createDemoAccountSettings.Section.DemoAccountCreationMethod == AccountCreationMethod.Webpage;
        }
    }

    public bool IsDemoAccountCreationAllowed
    {
        get
        {
            if (_buildConfiguration.IsBrokerOAuthEnabled)
            {
                // Each mode reads its own section's flag, and reports false until that section is
                // ready.
                return _brokerOAuthSettings.IsReady && _brokerOAuthSettings.Section.AllowCreationOfAdditionalDemoAccountsInBrokerOAuth;
            }

            return _createDemoAccountSettings.IsReady && _createDemoAccountSettings.Section.AllowCreationOfAdditionalDemoAccounts;
        }
    }

    private async Task ShowBrokerOAuthWebView(IPublicCancellationToken token)
    {
        // The result carries either a URL or an error code, which picks one of the three outcomes
        // below.
        var result = await _cIdUrlService.GetOAuthCreateDemoAccountUrl(token);

        if (result.Succeed)
        {
            // The sign-in finish substring from the build configuration is passed to the OAuth
            // browser along with the URL.
            _oAuthBrowserService.OpenBrowser(result.Url.NotNull(), MobileStrings.CreateAccount, _buildConfiguration.OAuthSignInFinishUrlSubstring);
        }
        else if (result is
                 {
                     Error: GetOAuthUrlActionError.AccessTokenInvalid
                 })
        {
            // An invalid access token leads to the relogin dialog instead of an error box.
            await _askUserForReloginService.ShowDialogAndLogOutIfNeededAsync(token);
        }
        else
        {
            // Every other failure shows a generic error message with a single OK button.
            await _dialogService.ShowMessageBoxAsync(MobileStrings.Error, MobileStrings.SomethingWentWrongPleaseTryAgainIfProblemStillPersistContactYourBroker, MobileStrings.OK);
        }
    }
}
