/*
 * Builds browser URLs for account pages and for deposit and withdrawal pages. The account-page
 * methods wait for the CId communicator and request a session id, then a one-time token. They add
 * the product, theme, platform, trader account and language to the query string of a path under
 * the SSO home URL. The deposit and withdrawal methods ignore the CId connection. They wait for
 * the funds-management GUI settings section and return a configured URL from it unchanged. If any
 * request fails or a URL is missing, the result carries GetUrlActionError.NotReady rather than an
 * exception.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.GuiSettings.Model.FundsManagement;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Configurations;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Extensions;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.User;
using Mobile.Infrastructure.Server.QualityStatistics;
using Mobile.ViewModels.Services;

namespace Mobile.Infrastructure.CId
{
	[Export(typeof(ICIdUrlService))]
	public sealed class CIdUrlService : ICIdUrlService
	{
		/// <summary>
		/// Compared against configured deposit and withdrawal URLs, where this bare scheme counts
		/// as no URL at all.
		/// </summary>
		public const string UninitializedUrl = "http://";

		private readonly IBuildConfiguration _buildConfiguration;
		private readonly ICIdCommunicator _cIdCommunicator;
		private readonly ICIdLoggedInUserService _cIdLoggedInUserService;
		private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
		private readonly IGuiSettings<FundsManagementSettingsSection> _fundsManagementSettingsSection;
		private readonly IPlatformKindProvider _platformKindProvider;
		private readonly IRequestOneTimeAuthTokenService _requestOneTimeAuthTokenService;

		private readonly IThemeProvider _themeProvider;
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CIdUrlService));

		public CIdUrlService(IBuildConfiguration buildConfiguration, IPlatformKindProvider platformKindProvider,
			IThemeProvider themeProvider, ICIdLoggedInUserService cIdLoggedInUserService, ICurrentTraderAccountProvider currentTraderAccountProvider,
			IGuiSettings<FundsManagementSettingsSection> fundsManagementSettingsSection,
			ICIdCommunicator cIdCommunicator,
			IRequestOneTimeAuthTokenService requestOneTimeAuthTokenService)
		{
			// Construction must happen on the main thread.
			ThreadAssert.IsMain();
			_buildConfiguration = buildConfiguration;
			_platformKindProvider = platformKindProvider;
			_themeProvider = themeProvider;
			_cIdLoggedInUserService = cIdLoggedInUserService;
			_currentTraderAccountProvider = currentTraderAccountProvider;
			_cIdCommunicator = cIdCommunicator;
			_requestOneTimeAuthTokenService = requestOneTimeAuthTokenService;
			_fundsManagementSettingsSection = fundsManagementSettingsSection;
		}

		/// <summary>
		/// Recomputed on every access from the current SSOUrl, so each path below is appended after
		/// exactly one slash.
		/// </summary>
		private string HomeUrl => AddTrailingSlashIfNeeded(_buildConfiguration.SSOUrl);

		/// <summary>
		/// With broker OAuth enabled, the product parameter is left out for credentials and profile
		/// pages, while sessions and notifications always add it.
		/// </summary>
		public Task<GetUrlActionResult> GetManageCredentialsUrl(IPublicCancellationToken publicCancellationToken) =>
			GetUrlWithOneTimeTokenAndSessionId(HomeUrl + "my/settings/credentials",
				addProductParameter: !_buildConfiguration.IsBrokerOAuthEnabled,
				publicCancellationToken);

		public Task<GetUrlActionResult> GetManageCtidUrl(IPublicCancellationToken publicCancellationToken) =>
			GetUrlWithOneTimeTokenAndSessionId(HomeUrl + "app/profile/settings",
				addProductParameter: !_buildConfiguration.IsBrokerOAuthEnabled,
				publicCancellationToken);

		public Task<GetUrlActionResult> GetManageSessionUrl(IPublicCancellationToken publicCancellationToken) =>
			GetUrlWithOneTimeTokenAndSessionId(HomeUrl + "my/settings/sessions",
				addProductParameter: true,
				publicCancellationToken);

		public Task<GetUrlActionResult> GetNotificationsUrl(IPublicCancellationToken token) =>
			GetUrlWithOneTimeTokenAndSessionId(HomeUrl + "my/settings/notifications", addProductParameter: true,
				token);

		/// <summary>
		/// The URL is passed as a getter so it is read only after the settings section is ready,
		/// not when the call starts.
		/// </summary>
		public Task<GetUrlActionResult> GetLiveDepositUrl(IPublicCancellationToken token) =>
			CreateDepositWithdrawalUrl(() => _fundsManagementSettingsSection.Section.DepositWireTransfer?.OpenWebPageUrl, token);

		public Task<GetUrlActionResult> GetLiveWithdrawalUrl(IPublicCancellationToken token) =>
			CreateDepositWithdrawalUrl(() => _fundsManagementSettingsSection.Section.RequestWithdrawal?.Url, token);

		public Task<GetUrlActionResult> GetDemoDepositUrl(IPublicCancellationToken token) =>
			CreateDepositWithdrawalUrl(() => _fundsManagementSettingsSection.Section.DemoDepositWithdrawal?.DepositUrl,
				token);

		public Task<GetUrlActionResult> GetDemoWithdrawalUrl(IPublicCancellationToken token) =>
			CreateDepositWithdrawalUrl(() => _fundsManagementSettingsSection.Section.DemoDepositWithdrawal?.WithdrawalUrl,
				token);

		private async Task<GetUrlActionResult> CreateDepositWithdrawalUrl(Func<string> getBaseUrl,
			IPublicCancellationToken cancellationToken)
		{
			_logger.Info($"Create DepositWithdrawal link. FundsManagementSettingsSection is ready: {_fundsManagementSettingsSection.IsReady}");
			await _fundsManagementSettingsSection.ReadyAsync(cancellationToken);
			_logger.Info($"FundsManagementSettingsSection is ready");

			var baseUrl = getBaseUrl();
			if (string.IsNullOrEmpty(baseUrl) || baseUrl == UninitializedUrl)
			{
				_logger.Warn("Can't create DepositWithdrawal link: base url is absent");
				return new GetUrlActionResult(GetUrlActionError.NotReady);
			}

			_logger.Info("Return DepositWithdrawal link: {0}", baseUrl);
			return new GetUrlActionResult(baseUrl);
		}

		private static string AddTrailingSlashIfNeeded(string url) =>
			url.IsNullOrEmpty() || url[^1] != '/' ? url + "/" : url;

		/// <summary>
		/// The session id is requested first, and its failure returns before any one-time token is
		/// requested. A null token also gives NotReady.
		/// </summary>
		private async Task<GetUrlActionResult> GetUrlWithOneTimeTokenAndSessionId(string baseUrl, bool addProductParameter,
			IPublicCancellationToken publicCancellationToken)
		{
			await _cIdCommunicator.ReadyAsync(publicCancellationToken);

			RequestResult<ProtoCHGetSessionIdRes> protoCHGetSessionIdResRequestResult =
				await _cIdCommunicator.SendRequestAsTask<ProtoCHGetSessionIdRes>(new ProtoCHGetSessionIdReq(),
					publicCancellationToken);
			if (!protoCHGetSessionIdResRequestResult.Succeed)
			{
				return new GetUrlActionResult(GetUrlActionError.NotReady);
			}

			string oneTimeToken = await _requestOneTimeAuthTokenService.RequestToken(publicCancellationToken);
			if (oneTimeToken == null)
			{
				return new GetUrlActionResult(GetUrlActionError.NotReady);
			}

			return await CreateSuccessResult(protoCHGetSessionIdResRequestResult.Response.SessionId, oneTimeToken, baseUrl,
				addProductParameter, publicCancellationToken);
		}

		/// <summary>
		/// Only the session id is escaped here with Uri.EscapeDataString. The other values are
		/// added as they are. The product parameter, when wanted, is first in the query.
		/// </summary>
		private async Task<GetUrlActionResult> CreateSuccessResult(string sessionId, string oneTimeToken, string baseUrl,
			bool addProductParameter, IPublicCancellationToken publicCancellationToken)
		{
			var queryString = new QueryStringBuilder();
			if (addProductParameter)
			{
				queryString.Add("product", "mobile");
			}

			queryString.Add("oneTimeAuthToken", oneTimeToken)
				.Add("sessionId", Uri.EscapeDataString(sessionId))
				.Add("theme", _themeProvider.MainThreadTheme.ToUrlParameterString())
				.Add("platform", _platformKindProvider.GetStringForRequest());

			// This waits for the trader-account provider before reading CurrentTraderAccount, so
			// the account id is not read before the provider is ready.
			await _currentTraderAccountProvider.ReadyAsync(publicCancellationToken);
			ICIdTraderAccount currentTraderAccount = _currentTraderAccountProvider.CurrentTraderAccount;
			// With no current account the null-conditional gives null, and ctidTraderAccountId is
			// left out of the query.
			string ctidTraderAccountId = currentTraderAccount?.CtidTraderAccountId.ToString();
			if (ctidTraderAccountId != null)
			{
				queryString.Add("ctidTraderAccountId", ctidTraderAccountId);
			}

			// Unlike CIdTeldalioUrlService there is no "en" fallback: with no user or no preferred
			// language, lang is omitted.
			var language = _cIdLoggedInUserService.LoggedInUser?.PreferredLanguage;
			if (language != null)
			{
				queryString.Add("lang", language);
			}

			// The result has the form
			// baseUrl?product=mobile&oneTimeAuthToken=…&sessionId=…&theme=…&platform=…, followed
			// by the optional account and lang entries.
			return new GetUrlActionResult($"{baseUrl}?{queryString}");
		}
	}
}
