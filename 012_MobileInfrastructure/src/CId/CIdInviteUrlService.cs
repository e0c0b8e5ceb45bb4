/*
 * Builds the addresses of the invite settings, partners and dashboard pages under the build's SSO
 * URL, each carrying a freshly requested one-time auth token. The three public methods differ only
 * in the path they append, and all go through FormatInviteUrl. FormatInviteUrl requests the token,
 * stops with an error result if none comes back, and otherwise appends the token together with
 * theme, platform, language and current trader account id as query parameters. The constructor
 * asserts it runs on the main thread, and the theme is read through its main-thread property.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Configurations;
using Mobile.Domain.User;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;
using Mobile.Infrastructure.Server.Connection.CId.Authentication.Protobuf;

namespace Mobile.Infrastructure.CId
{
    /// <summary>
    /// Exported under ICIdInviteUrlService; the communicator and account provider are handed to the
    /// ReadyStatusWrapper base, and the account provider is also kept here to read the account id.
    /// </summary>
    [Export(typeof(ICIdInviteUrlService))]
    public class CIdInviteUrlService : ReadyStatusWrapper, ICIdInviteUrlService
    {
        private readonly IAddParametersToUrlServiceIfNeeded _addParametersToUrlServiceIfNeeded;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICIdPreferredLanguageProvider _cIdPreferredLanguageProvider;
        private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
        private readonly IPlatformKindProvider _platformKindProvider;
        private readonly IRequestOneTimeAuthTokenService _requestOneTimeAuthTokenService;
        private readonly IThemeProvider _themeProvider;
        /// <summary>
        /// Recomputed on every access from the build configuration. For example, "abc" becomes
        /// "abc/", so "app/invite/..." can be appended directly.
        /// </summary>
        private string HomeUrl => AddTrailingSlashIfNeeded(_buildConfiguration.SSOUrl);

        public CIdInviteUrlService(
            IBuildConfiguration buildConfiguration,
            IAddParametersToUrlServiceIfNeeded addParametersToUrlServiceIfNeeded,
            IThemeProvider themeProvider,
            ICurrentTraderAccountProvider currentTraderAccountProvider,
            IPlatformKindProvider platformKindProvider,
            ICIdCommunicator cIdCommunicator,
            IRequestOneTimeAuthTokenService requestOneTimeAuthTokenService,
            ICIdPreferredLanguageProvider cIdPreferredLanguageProvider) : base(
            cIdCommunicator,
            currentTraderAccountProvider
        )
        {
            // Construction must happen on the main thread.
            ThreadAssert.IsMain();

            _buildConfiguration = buildConfiguration;
            _addParametersToUrlServiceIfNeeded = addParametersToUrlServiceIfNeeded;
            _themeProvider = themeProvider;
            _currentTraderAccountProvider = currentTraderAccountProvider;
            _platformKindProvider = platformKindProvider;
            _requestOneTimeAuthTokenService = requestOneTimeAuthTokenService;
            _cIdPreferredLanguageProvider = cIdPreferredLanguageProvider;
        }

        /// <summary>
        /// Each call requests its own one-time token, so a URL is built per use rather than cached.
        /// </summary>
        public Task<GetUrlActionResult> GetInviteSettingsUrl(IPublicCancellationToken cancellationToken) => FormatInviteUrl($"{HomeUrl}app/invite/settings", cancellationToken);

        public Task<GetUrlActionResult> GetInvitePartnerUrl(IPublicCancellationToken cancellationToken) => FormatInviteUrl($"{HomeUrl}app/invite/partners", cancellationToken);

        public Task<GetUrlActionResult> GetInvitedTradersUrl(IPublicCancellationToken cancellationToken) =>
            FormatInviteUrl($"{HomeUrl}app/invite/dashboard", cancellationToken);

        private static string AddTrailingSlashIfNeeded(string url)
        {
            // A null or empty URL also takes this branch, and the result is just "/". A URL
            // already ending in '/' is returned unchanged, so no double slash appears.
            if (url.IsNullOrEmpty() || url[^1] != '/')
            {
                return url + '/';
            }

            return url;
        }

        private async Task<GetUrlActionResult> FormatInviteUrl(string baseUrl, IPublicCancellationToken cancellationToken)
        {
            // A blank base URL ends the call with WrongSettings before any token request is made.
            if (string.IsNullOrWhiteSpace(baseUrl))
            {
                return new GetUrlActionResult(GetUrlActionError.WrongSettings);
            }

            // The token returned here is held in campaignId and sent as the oneTimeAuthToken
            // parameter. A null result is reported as RequestError.
            var campaignId = await _requestOneTimeAuthTokenService.RequestToken(cancellationToken);
            if (campaignId == null)
            {
                return new GetUrlActionResult(GetUrlActionError.RequestError);
            }

            return new GetUrlActionResult(
                _addParametersToUrlServiceIfNeeded.AddParameters(
                    baseUrl,
                    ("oneTimeAuthToken", campaignId),
                    ("theme", _themeProvider.MainThreadTheme.ToAnalyticString()),
                    ("platform", _platformKindProvider.GetStringForRequest()),
                    ("lang", _cIdPreferredLanguageProvider.PreferredLanguage),
                    ("ctidTraderAccountId",
                        _currentTraderAccountProvider.CurrentTraderAccount?.CtidTraderAccountId.ToString()
                    )
                ).NotNull()
            );
        }
    }
}
