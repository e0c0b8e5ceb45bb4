/*
 * Builds authenticated Automate web page URLs from base URLs in the build configuration, adding
 * the auth token, theme, platform, language, proxy, trader account and timezone as query
 * parameters. The three public getters each choose a base URL and pass it to FormatAlgoUrl, which
 * returns an error result instead of a URL when the base URL is blank or no auth token is stored.
 * Base-type URLs also get an accountId taken from the current trader account, and builds with
 * ShowTestTools set get a debugMode flag. The constructor asserts that it runs on the main thread.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Configurations;
using Mobile.Domain.Connection;
using Mobile.Domain.Localization;
using Mobile.Domain.User;
using Mobile.Infrastructure.Server.Connection.CId.Authentication;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.CId
{
	[Export(typeof(ICIdAlgoUrlService))]
	public sealed class CIdAlgoUrlService : ReadyStatusWrapper, ICIdAlgoUrlService
	{
		/// <summary>
		/// Sent as the debugMode query parameter, which FormatAlgoUrl adds only when the build
		/// configuration has ShowTestTools set.
		/// </summary>
		public const string DebugModeValue = "<debug-mode-value>";

		private readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CIdAlgoUrlService));

		private readonly IAddParametersToUrlServiceIfNeeded _addParametersToUrlServiceIfNeeded;
		private readonly IBuildConfiguration _buildConfiguration;
		private readonly ICIdLoggedInUserService _cIdLoggedInUserService;
		private readonly ICIdLoginPersistenceService _cIdLoginPersistenceService;
		private readonly ICurrentCultureService _cultureService;
		private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
		private readonly ICIdCurrentProxyInfoProvider _icIdCurrentProxyInfoProvider;
		private readonly ILanguageRepository _languageRepository;
		private readonly IPlatformKindProvider _platformKindProvider;
		private readonly IThemeProvider _themeProvider;

		public CIdAlgoUrlService(IBuildConfiguration buildConfiguration,
								 IAddParametersToUrlServiceIfNeeded addParametersToUrlServiceIfNeeded,
								 ICIdLoggedInUserService cIdLoggedInUserService,
								 IThemeProvider themeProvider,
								 IPlatformKindProvider platformKindProvider,
								 ICurrentTraderAccountProvider currentTraderAccountProvider,
								 ICIdLoginPersistenceService cIdLoginPersistenceService,
								 ICIdCurrentProxyInfoProvider icIdCurrentProxyInfoProvider,
								 ICurrentCultureService cultureService,
								 ILanguageRepository languageRepository) : base(currentTraderAccountProvider)
		{
			ThreadAssert.IsMain();

			_buildConfiguration = buildConfiguration;
			_addParametersToUrlServiceIfNeeded = addParametersToUrlServiceIfNeeded;
			_cIdLoggedInUserService = cIdLoggedInUserService;
			_themeProvider = themeProvider;
			_platformKindProvider = platformKindProvider;
			_currentTraderAccountProvider = currentTraderAccountProvider;
			_cIdLoginPersistenceService = cIdLoginPersistenceService;
			_icIdCurrentProxyInfoProvider = icIdCurrentProxyInfoProvider;
			_cultureService = cultureService;
			_languageRepository = languageRepository;
		}

		public GetUrlActionResult GetAlgoBaseUrl()
		{
			return FormatAlgoUrl(_buildConfiguration.AutomateBaseUrl, AlgoUrlType.BaseUrl);
		}

		public GetUrlActionResult GetAlgoSearchUrl()
		{
			return FormatAlgoUrl(_buildConfiguration.AutomateSearchUrl, AlgoUrlType.SearchUrl);
		}

		/// <summary>
		/// Derives the page for one algorithm by replacing the control-panel segment of the base
		/// URL, so a base ending in "/control-panel" with id 42 ends in "/algo/42"; string.Replace
		/// changes every occurrence of the segment, not just the last one.
		/// </summary>
		public GetUrlActionResult GetAlgoBaseUrlWithAlgoId(long algorithmId)
		{
			const string controlPanelString = "control-panel";

			// An empty base URL and one without the segment both pass string.Empty on, so the
			// caller gets UrlIsNotDefined rather than an unrelated page.
			if (!_buildConfiguration.AutomateBaseUrl.HasChars())
				return FormatAlgoUrl(string.Empty, AlgoUrlType.BaseUrl);

			if (!_buildConfiguration.AutomateBaseUrl.Contains(controlPanelString))
			{
				_logger.DevError("Url has unexpected format, it doesn't contain " + controlPanelString + ". Url: " + _buildConfiguration.AutomateBaseUrl);
				return FormatAlgoUrl(string.Empty, AlgoUrlType.BaseUrl);
			}

			return FormatAlgoUrl(_buildConfiguration.AutomateBaseUrl.Replace(controlPanelString, "algo/" + algorithmId), AlgoUrlType.BaseUrl);
		}

		/// <summary>
		/// The blank-URL check runs before the token lookup, so a missing URL reports
		/// UrlIsNotDefined even when the user is also logged out.
		/// </summary>
		private GetUrlActionResult FormatAlgoUrl(string baseUrl, AlgoUrlType type)
		{
			if (string.IsNullOrWhiteSpace(baseUrl))
				return new GetUrlActionResult(GetUrlActionError.UrlIsNotDefined);

			if (!_cIdLoginPersistenceService.TryGetAuthToken(out var authenticationToken))
				return new GetUrlActionResult(GetUrlActionError.UserIsNotLoggedIn);

			// Starts from the logged-in user's preferred language, which is null with no user, and
			// replaces it with the two-letter code of the current UI culture whenever the language
			// repository knows that culture.
			var preferredLanguageTwoLetter = _cIdLoggedInUserService.LoggedInUser?.PreferredLanguage;

			if (_languageRepository.TryGetLanguageByCultureName(_cultureService.GetCurrentCultureName(), out var language))
				preferredLanguageTwoLetter = language.TwoLetterCode;

			// The timezone value is the user's shift in whole minutes, so a shift of three hours
			// becomes "180"; with no user or no shift it falls back to "0".
			var formattedUrl = _addParametersToUrlServiceIfNeeded.AddParameters(baseUrl,
				("authToken", authenticationToken),
				("theme", _themeProvider.MainThreadTheme.ToAnalyticString()),
				("platform", _platformKindProvider.GetStringForRequest()),
				("lang", preferredLanguageTwoLetter),
				("proxy", _icIdCurrentProxyInfoProvider.CurrentProxyName),
				("port", _icIdCurrentProxyInfoProvider.CurrentProxyPort.ToString()),
				("ctidTraderAccountId", _currentTraderAccountProvider.CurrentTraderAccount?.CtidTraderAccountId.ToString()),
				("postLog", "1"),
				("socialLog", "1"),
				("dataStoreLog", "1"),
				("copyLog", "1"),
				("timezone", (_cIdLoggedInUserService.LoggedInUser?.TimezoneShift is { } tz ? tz.TotalMinutes.ToInt().ToString() : null) ?? "0"));

			// Only base-type URLs, from both GetAlgoBaseUrl and GetAlgoBaseUrlWithAlgoId, get
			// accountId; the search URL is left without it.
			if (type == AlgoUrlType.BaseUrl)
			{
				formattedUrl = _addParametersToUrlServiceIfNeeded.AddParameters(formattedUrl, ("accountId", GetAlgoAccountId()));
			}

			if (_buildConfiguration.ShowTestTools)
			{
				formattedUrl = _addParametersToUrlServiceIfNeeded.AddParameters(formattedUrl, ("debugMode", DebugModeValue));
			}

			return new GetUrlActionResult(formattedUrl.NotNull());
		}

		/// <summary>
		/// Joins the trader login and plant id with a hyphen, so login 12345 on plant "live" gives
		/// "12345-live"; with no current trader account it returns an empty string.
		/// </summary>
		private string GetAlgoAccountId()
		{
			var traderAccount = _currentTraderAccountProvider.CurrentTraderAccount;

			if (traderAccount is null)
				return string.Empty;

			return $"{traderAccount.TraderLogin}-{traderAccount.PlantId}";
		}

		/// <summary>
		/// Chooses only whether FormatAlgoUrl appends the accountId parameter.
		/// </summary>
		private enum AlgoUrlType
		{
			BaseUrl,
			SearchUrl
		}
	}
}
