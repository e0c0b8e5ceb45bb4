/*
 * General live account page service. Opening the page starts a singular async operation that
 * branches on build configuration. With broker OAuth it fetches an OAuth create-account URL and
 * opens it in the OAuth browser. Otherwise it either opens the sponsor's referral link externally
 * or, once the live settings are ready, pushes the native form or opens the configured web URL.
 * The allowance and web-page properties follow the same OAuth split and read a settings section
 * only after it reports ready; Dispose must release the operation.
 */
using Core.GuiSettings.Model;
using Core.GuiSettings.Model.AccountCreation;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.LocalizedStrings;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.CId.Configurations;
using Mobile.Domain.Extensions;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.Social;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.CreateAccount.Live;

public sealed class OpenLiveAccountPageService : ReadyStatusWrapper, IOpenLiveAccountPageService
{
	private readonly IAddParametersToUrlServiceIfNeeded _addParametersToUrlServiceIfNeeded;
	private readonly IAnalyticService _analyticService;
	private readonly IAskUserForReloginService _askUserForReloginService;
	private readonly IGuiSettings<BrokerOAuthSettingsSection> _brokerOAuthSettings;
	private readonly IBrowserService _browserService;
	private readonly IBuildConfiguration _buildConfiguration;
	private readonly ICIdOAuthUrlService _cIdUrlService;
	private readonly IGuiSettings<CreateLiveAccountSettingsSection> _createLiveAccountSettings;
	private readonly IDialogService _dialogService;
	private readonly INavigationService _navigationService;
	private readonly IOAuthBrowserService _oAuthBrowserService;
	/// <summary>
	/// Runs ShowOpenLiveAccountPageAsync; it is created once in the constructor and disposed with
	/// the service.
	/// </summary>
	private readonly ISingularAsyncOperation _showOpenLiveAccountPageOperation;
	private readonly ISponsorInfoRepository _sponsorInfoRepository;

	public OpenLiveAccountPageService(IGuiSettings<CreateLiveAccountSettingsSection> createLiveAccountSettings,
		INavigationService navigationService,
		IBrowserService browserService,
		IAnalyticService analyticService,
		IBuildConfiguration buildConfiguration,
		IAddParametersToUrlServiceIfNeeded addParametersToUrlServiceIfNeeded,
		ICIdOAuthUrlService cIdUrlService,
		IDialogService dialogService,
		IGuiSettings<BrokerOAuthSettingsSection> brokerOAuthSettings,
		ISingularAsyncOperationFactory singularAsyncOperationFactory,
		IAskUserForReloginService askUserForReloginService,
		ISponsorInfoRepository sponsorInfoRepository,
		IOAuthBrowserService oAuthBrowserService)
		: base([createLiveAccountSettings, brokerOAuthSettings])
	{
		_navigationService = navigationService;
		_browserService = browserService;
		_createLiveAccountSettings = createLiveAccountSettings;
		_analyticService = analyticService;
		_buildConfiguration = buildConfiguration;
		_addParametersToUrlServiceIfNeeded = addParametersToUrlServiceIfNeeded;
		_cIdUrlService = cIdUrlService;
		_dialogService = dialogService;
		_brokerOAuthSettings = brokerOAuthSettings;
		_askUserForReloginService = askUserForReloginService;
		_sponsorInfoRepository = sponsorInfoRepository;
		_oAuthBrowserService = oAuthBrowserService;

		_showOpenLiveAccountPageOperation = singularAsyncOperationFactory.Create(nameof(OpenLiveAccountPageService), ShowOpenLiveAccountPageAsync);
	}

	/// <summary>
	/// Only starts the operation, so the caller gets no task to await.
	/// </summary>
	public void ShowOpenLiveAccountPage() =>
		_showOpenLiveAccountPageOperation.Start();

	/// <summary>
	/// On OAuth builds this is always true; otherwise it is true only when the settings are ready
	/// and the creation method is WebView, and a null section gives false.
	/// </summary>
	public bool CreateAccountTabOpensWebPage =>
		_buildConfiguration.IsBrokerOAuthEnabled || (_createLiveAccountSettings.IsReady && _createLiveAccountSettings.Section?.LiveAccountCreationMethod == AccountCreationMethod.WebView);

	/// <summary>
	/// An OAuth build with ready settings but an empty creation URL gives false; a non-OAuth build
	/// with a null section gives false, because null is not equal to true.
	/// </summary>
	public bool IsLiveAccountCreationAllowed =>
	_buildConfiguration.IsBrokerOAuthEnabled
		? _brokerOAuthSettings.IsReady && _brokerOAuthSettings.Section.LiveAccountCreationPageUrl.HasChars()
		: _createLiveAccountSettings.IsReady && _createLiveAccountSettings.Section?.AllowCreationOfAdditionalLiveAccounts == true;

	private async Task ShowOpenLiveAccountPageAsync(IPublicCancellationToken cancellationToken)
	{
		if (_buildConfiguration.IsBrokerOAuthEnabled)
		{
			await ShowBrokerOAuthWebView(cancellationToken);
			return;
		}

		//If the broker has referral link opens it in browser else shows create account page.
		if (_sponsorInfoRepository.UseReferralLinkForLiveAccountCreate)
		{
			// The null-forgiving operator asserts that a link is present whenever the repository
			// reports the referral option.
			await _browserService.OpenExternalBrowser(_sponsorInfoRepository.SponsorInfo.BrokerReferralLink!);
		}
		else
		{
			// Waits for the settings so that the allowance check and the creation method below
			// read a loaded section.
			await _createLiveAccountSettings.ReadyAsync(cancellationToken);
			if (!_createLiveAccountSettings.Section.AllowCreationOfAdditionalLiveAccounts)
			{
				await _dialogService.ShowMessageBoxAsync(MobileStrings.Warning, MobileStrings.CannotCreateLiveAccountContactBroker, MobileStrings.OK);
				return;
			}

			await HandleCaseWithNotAuthBrokerAndNoReferralLink(cancellationToken);
		}
	}

	private async Task HandleCaseWithNotAuthBrokerAndNoReferralLink(IPublicCancellationToken cancellationToken)
	{
		// AppNative pushes the form page and records an analytics event, WebView opens the
		// configured URL, and any other method throws.
		switch (_createLiveAccountSettings.Section.LiveAccountCreationMethod)
		{
			case AccountCreationMethod.AppNative:
				_navigationService.Push(typeof(CreateLiveAccountViewModel));
				_analyticService.Track(new AccountWindowOpenedAnalyticEvent());
				break;
			case AccountCreationMethod.WebView:
				// With no URL configured, the WebView case ends without opening anything or
				// telling the user.
				if (_createLiveAccountSettings.Section.CreateAccountUrl is { } createAccountUrl)
				{
					// Parameters are added before the browser is chosen, so the in-app and
					// external browsers receive the same URL.
					createAccountUrl = _addParametersToUrlServiceIfNeeded.AddAuthTokenAndThemeParameters(createAccountUrl);
					// Only this behavior uses the in-app browser, which is not awaited; every
					// other behavior awaits the external browser.
					if (_buildConfiguration.LiveAccountCreationBrowserBehavior == AccountCreationBrowserBehavior.WebViewAndAsyncOperationCancelOnCommand)
					{
						_browserService.OpenBrowser(createAccountUrl, MobileStrings.CreateAccount);
					}
					else
					{
						await _browserService.OpenExternalBrowser(createAccountUrl);
					}
				}

				break;
			default:
				throw new ArgumentOutOfRangeException();
		}
	}

	private async Task ShowBrokerOAuthWebView(IPublicCancellationToken token)
	{
		// There are three outcomes: success opens the URL in the OAuth browser with the finish-URL
		// substring from build configuration, the BrokerUserLoggedInOAuthDisabled error asks the
		// user to log in again, and any other failure shows a generic error.
		var res = await _cIdUrlService.GetOAuthCreateLiveAccountUrl(token);
		if (res.Succeed)
		{
			_oAuthBrowserService.OpenBrowser(res.Url.NotNull(), MobileStrings.CreateAccount, _buildConfiguration.OAuthSignInFinishUrlSubstring);
		}
		else if (res is { Error: GetOAuthUrlActionError.BrokerUserLoggedInOAuthDisabled })
		{
			await _askUserForReloginService.ShowDialogAndLogOutIfNeededAsync(token);
		}
		else
		{
			await _dialogService.ShowMessageBoxAsync(MobileStrings.Error, MobileStrings.SomethingWentWrongPleaseTryAgainIfProblemStillPersistContactYourBroker, MobileStrings.OK);
		}
	}

	public override void Dispose()
	{
		// Disposes the operation before the base readiness wrapper.
		_showOpenLiveAccountPageOperation.Dispose();
		base.Dispose();
	}
}
