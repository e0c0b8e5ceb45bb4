/*
 * Decides whether funds management opens outside the app and, if so, opens it. The action
 * calculator picks one of eight actions. Four are plain CId URLs opened in the external browser.
 * The other four are broker OAuth URLs, fetched after the OAuth URL service is ready and opened in
 * an OAuth browser titled for deposit or withdrawal. Failures show a generic error dialog, except
 * an OAuth result needing frontend relogin, which hands off to the relogin prompt.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Configurations;
using Mobile.Domain.Extensions;
using Mobile.Domain.Services.App;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.LocalizedStrings;
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Services.Navigation;

[Export(typeof(IOpenFundsManagementInExternalBrowserService))]
public sealed class OpenFundsManagementInExternalBrowserService : IOpenFundsManagementInExternalBrowserService
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(OpenFundsManagementInExternalBrowserService));

	private readonly IAskUserForReloginService _askUserForReloginService;
	private readonly IBrowserService _browserService;
	private readonly IBuildConfiguration _buildConfiguration;
	private readonly ICIdOAuthUrlService _cIdOAuthUrlService;
	private readonly ICIdUrlService _cIdUrlService;
	private readonly IDialogService _dialogService;
	private readonly IFundsManagementActionCalculator _fundsManagementActionCalculator;
	private readonly IOAuthBrowserService _oAuthBrowserService;
	private readonly Domain.Social.ISponsorInfoRepository _sponsorInfoRepository;

	public OpenFundsManagementInExternalBrowserService(IBrowserService browserService, IBuildConfiguration buildConfiguration, 
		IFundsManagementActionCalculator fundsManagementActionCalculator, ICIdUrlService cIdUrlService, ICIdOAuthUrlService  cIdOAuthUrlService,
		IDialogService dialogService, IAskUserForReloginService askUserForReloginService, Domain.Social.ISponsorInfoRepository sponsorInfoRepository,
		IOAuthBrowserService oAuthBrowserService)
	{
		_browserService = browserService;
		_buildConfiguration = buildConfiguration;
		_fundsManagementActionCalculator = fundsManagementActionCalculator;
		_cIdUrlService = cIdUrlService;
		_cIdOAuthUrlService = cIdOAuthUrlService;
		_dialogService = dialogService;
		_askUserForReloginService = askUserForReloginService;
		_sponsorInfoRepository = sponsorInfoRepository;
		_oAuthBrowserService = oAuthBrowserService;
	}

	/// <summary>
	/// Returns false only for kinds other than FundsManagement. Every handled action returns true
	/// even when opening failed, because the failure dialog has already been shown.
	/// </summary>
	public async Task<bool> TryOpenFundsManagementInExternalBrowser(AppKind appKind, object parameters, IPublicCancellationToken cancellationToken)
	{
		if (appKind != AppKind.FundsManagement)
		{
			return false;
		}

		// Any action outside the eight cases below throws, so in this mode the calculator must
		// return only browser actions; otherwise the exception reaches the navigation caller.
		var fundsManagementAction = await _fundsManagementActionCalculator.Calculate(parameters, FundsManagementActionMode.OpenFundsManagementInBrowser);

		switch (fundsManagementAction)
		{
			case FundsManagementAction.OpenDemoWithdrawalCId:
			{
				await TryOpenUrl(token => _cIdUrlService.GetDemoWithdrawalUrl(token), cancellationToken);
				
				return true;
			}
			case FundsManagementAction.OpenDemoDepositCId:
			{
				await TryOpenUrl(token => _cIdUrlService.GetDemoDepositUrl(token), cancellationToken);	
				
				return true;
			}
			case FundsManagementAction.OpenLiveWithdrawalCId:
			{
				await TryOpenUrl(token => _cIdUrlService.GetLiveWithdrawalUrl(token), cancellationToken);	
				
				return true;
			}
			case FundsManagementAction.OpenLiveDepositCId:
			{
				await TryOpenUrl(token => _cIdUrlService.GetLiveDepositUrl(token), cancellationToken);	
				
				return true;
			}
			
			
			case FundsManagementAction.OpenDemoWithdrawalBrokerOAuth:
			{
				// ReadyAsync is awaited before the URL request in each OAuth case, so the URL is
				// built only after the OAuth service reports ready.
				await TryOpenOAuthUrl(async token =>
				{
					await _cIdOAuthUrlService.ReadyAsync(token);
					
					return await _cIdOAuthUrlService.GetOAuthDemoWithdrawalUrl(token);
				}, fundsManagementAction, cancellationToken);
				
				return true;
			}
			
			
			case FundsManagementAction.OpenDemoDepositBrokerOAuth:
			{
				await TryOpenOAuthUrl(async token =>
				{
					await _cIdOAuthUrlService.ReadyAsync(token);
					
					return await _cIdOAuthUrlService.GetOAuthDemoDepositUrl(cancellationToken);
				}, fundsManagementAction, cancellationToken);
				
				return true;
			}
			
			
			case FundsManagementAction.OpenLiveWithdrawalBrokerOAuth:
			{
				await TryOpenOAuthUrl(async token =>
				{
					await _cIdOAuthUrlService.ReadyAsync(token);
					
					return await _cIdOAuthUrlService.GetOAuthLiveWithdrawalUrl(cancellationToken);
				}, fundsManagementAction, cancellationToken);
				
				return true;
			}
			
			
			case FundsManagementAction.OpenLiveDepositBrokerOAuth:
			{
				await TryOpenOAuthUrl(async token =>
				{
					await _cIdOAuthUrlService.ReadyAsync(token);
					
					return await _cIdOAuthUrlService.GetOAuthLiveDepositUrl(token);
				}, fundsManagementAction, cancellationToken);

				return true;
			}
			
			default:
				// The action value is included in the exception to show which unhandled action was
				// produced.
				throw new ArgumentOutOfRangeException(nameof(fundsManagementAction), fundsManagementAction, null);
		}
	}
	
	private async Task OpenUrlInExternalBrowser(string url)
	{
		await _browserService.OpenExternalBrowser(url);
	}

	/// <summary>
	/// Fetches the URL through the supplied delegate, then opens it in the external browser on
	/// success, or logs and shows the error dialog on failure. The token's cancelled state is only
	/// logged, not checked before the fetch.
	/// </summary>
	private async Task TryOpenUrl(Func<IPublicCancellationToken, Task<GetUrlActionResult>> getUrlTask, IPublicCancellationToken token)
	{
		_logger.Info($"Try open funds management application. Cancelled: {token.IsCanceled}");
		var getSponsorLinkResultTask = getUrlTask.Invoke(token);

		var getSponsorLinkResult = await getSponsorLinkResultTask;
		_logger.Info("Get funds management application url result: {0}", getSponsorLinkResult.Succeed);

		if (getSponsorLinkResult.Succeed)
		{
			// Url is read through NotNull, so a successful result is expected to carry a URL.
			var url = getSponsorLinkResult.Url.NotNull();
			await _browserService.OpenExternalBrowser(url);
		}
		else
		{
			_logger.Info("Can not open funds management application. Please, check GUI settings in cBroker");
			
			await ShowErrorDialog();
		}
	}
	
	/// <summary>
	/// Same flow for OAuth URLs, with three outcomes: success opens the OAuth browser, a
	/// FrontendReloginNeeded error goes to the relogin service, and any other failure shows the
	/// generic dialog.
	/// </summary>
	private async Task TryOpenOAuthUrl(Func<IPublicCancellationToken, Task<GetOAuthUrlActionResult>> getUrl, FundsManagementAction fundsManagementAction, IPublicCancellationToken token)
	{
		var getSponsorLinkResult = await getUrl.Invoke(token);

		if (getSponsorLinkResult.Succeed)
		{
			var url = getSponsorLinkResult.Url.NotNull();
			// The title depends only on the action, so the same URL source always opens under the
			// same title.
			var title = GetTitleForBrokerOAuth(fundsManagementAction);
			
			// Passes the URL, the title and the build's sign-in finish substring to the OAuth
			// browser.
			_oAuthBrowserService.OpenBrowser(url, title, _buildConfiguration.OAuthSignInFinishUrlSubstring);
			
			return;
		}
		
		if (getSponsorLinkResult?.Error == GetOAuthUrlActionError.FrontendReloginNeeded)
		{
			// The relogin dialog replaces the error dialog, and the caller's token is passed to
			// it.
			await _askUserForReloginService.ShowDialogAndLogOutIfNeededAsync(token);
			
			return;
		}
		
		_logger.Info("Can not open funds management application. Please, check GUI settings in cBroker");
			
		await ShowErrorDialog();
	}

	/// <summary>
	/// Maps both withdrawal actions to the withdrawal title and both deposit actions to the deposit
	/// title. CId actions throw here, but only TryOpenOAuthUrl calls this, with OAuth actions.
	/// </summary>
	private static string GetTitleForBrokerOAuth(FundsManagementAction fundsManagementAction)
	{
		return fundsManagementAction switch
		{
			FundsManagementAction.OpenDemoWithdrawalBrokerOAuth => MobileStrings.WithdrawalAppTitle,
			FundsManagementAction.OpenLiveWithdrawalBrokerOAuth => MobileStrings.WithdrawalAppTitle,
			FundsManagementAction.OpenDemoDepositBrokerOAuth => MobileStrings.DepositAppTitle,
			FundsManagementAction.OpenLiveDepositBrokerOAuth => MobileStrings.DepositAppTitle,
			_ => throw new ArgumentOutOfRangeException(nameof(fundsManagementAction), fundsManagementAction, null)
		};
	}

	/// <summary>
	/// Shared by both open paths, so every failure shows the same localized message with a single
	/// OK button.
	/// </summary>
	private async Task ShowErrorDialog()
	{
		await _dialogService.ShowMessageBoxAsync(MobileStrings.Error, MobileStrings.SomethingWentWrongPleaseTryAgainIfProblemStillPersistContactYourBroker, MobileStrings.OK);
	}
}
