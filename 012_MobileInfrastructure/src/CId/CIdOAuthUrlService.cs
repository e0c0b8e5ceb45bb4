/*
 * Builds broker OAuth page URLs, such as those for account creation, credential management,
 * deletion, deposit and withdrawal, each signed with a one-time token obtained from the CId
 * server. The eight public shortcuts each name an OAuthUrlType and say whether the trader's login
 * goes into the URL. CreateBrokerOAuthUrl waits for the broker OAuth settings section, picks that
 * type's page URL, and hands it to GetOAuthUrl. GetOAuthUrl rejects an empty URL and dispatches to
 * the trader or non-trader builder. Both builders call SendOneTimeTokenForActionRequest, append
 * lang, theme, source and token (plus account for the trader path), and then append partnerId only
 * when one is set.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.GuiSettings.Model;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Configurations;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Extensions;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.User;
using Mobile.ViewModels.CId.WebView;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;
using Mobile.Infrastructure.Server.Connection.CId;
using Mobile.Infrastructure.Server.Connection.CId.Authentication;
using Mobile.Infrastructure.Server.Repositories.Social.InviteLinks;

namespace Mobile.Infrastructure.CId
{
    /// <summary>
    /// Exported under ICIdOAuthUrlService. The base receives the communicator, settings section,
    /// account provider and partner id loader, while the settings section, account provider and
    /// communicator are also kept here for direct use.
    /// </summary>
    [Export(typeof(ICIdOAuthUrlService))]
    public sealed class CIdOAuthUrlService : ReadyStatusWrapper, ICIdOAuthUrlService
    {
        private readonly IAddParametersToUrlServiceIfNeeded _addParametersToUrlServiceIfNeeded;
        private readonly IGuiSettings<BrokerOAuthSettingsSection> _brokerOAuthSettingsSection;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly ICIdLoggedInUserService _cIdLoggedInUserService;
        /// <summary>
        /// Supplies the persisted in-app token that is attached to the one-time token request when
        /// available.
        /// </summary>
        private readonly ICIdLoginPersistenceService _cIdLoginPersistenceManager;
        private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
        /// <summary>
        /// Read at URL-building time, so the partnerId parameter reflects whatever value it holds
        /// at that moment.
        /// </summary>
        private readonly IPartnerIdValueSource _partnerIdValueSource;
        private readonly IPlatformKindProvider _platformKindProvider;
        private readonly IThemeProvider _themeProvider;

        public CIdOAuthUrlService(
            IGuiSettings<BrokerOAuthSettingsSection> brokerOAuthSettingsSection,
            IBuildConfiguration buildConfiguration,
            IAddParametersToUrlServiceIfNeeded addParametersToUrlServiceIfNeeded,
            ICIdLoggedInUserService cIdLoggedInUserService,
            IThemeProvider themeProvider,
            IPlatformKindProvider platformKindProvider,
            ICurrentTraderAccountProvider currentTraderAccountProvider,
            ICIdCommunicator cIdCommunicator,
            ICIdCurrentProxyInfoProvider icIdCurrentProxyInfoProvider,
            ICIdLoginPersistenceService cIdLoginPersistenceManager,
            IPartnerIdValueSource partnerIdValueSource,
            IPartnerIdLoader partnerIdLoader) : base(
            cIdCommunicator,
            brokerOAuthSettingsSection,
            currentTraderAccountProvider,
            partnerIdLoader
        )
        {
            ThreadAssert.IsMain();

            _brokerOAuthSettingsSection = brokerOAuthSettingsSection;
            _buildConfiguration = buildConfiguration;
            _addParametersToUrlServiceIfNeeded = addParametersToUrlServiceIfNeeded;
            _cIdLoggedInUserService = cIdLoggedInUserService;
            _themeProvider = themeProvider;
            _platformKindProvider = platformKindProvider;
            _currentTraderAccountProvider = currentTraderAccountProvider;
            _cIdCommunicator = cIdCommunicator;
            _cIdLoginPersistenceManager = cIdLoginPersistenceManager;
            _partnerIdValueSource = partnerIdValueSource;
        }
        
        /// <summary>
        /// The creation, credentials and deletion URLs pass false, so they carry no account
        /// parameter.
        /// </summary>
        public Task<GetOAuthUrlActionResult> GetOAuthCreateLiveAccountUrl(IPublicCancellationToken token)
            => CreateBrokerOAuthUrl(OAuthUrlType.CreateLiveAccount, false, token);

        public Task<GetOAuthUrlActionResult> GetOAuthCreateDemoAccountUrl(IPublicCancellationToken token)
            => CreateBrokerOAuthUrl(OAuthUrlType.CreateDemoAccount, false, token);

        public Task<GetOAuthUrlActionResult> GetOAuthManageCredentialsUrl(IPublicCancellationToken token)
            => CreateBrokerOAuthUrl(OAuthUrlType.ManageCredentials, false, token);

        public Task<GetOAuthUrlActionResult> GetOAuthDeleteAccountUrl(IPublicCancellationToken token)
            => CreateBrokerOAuthUrl(OAuthUrlType.DeleteAccount, false, token);

        /// <summary>
        /// The deposit and withdrawal URLs pass true, so they include the current trader login as
        /// the account parameter.
        /// </summary>
        public Task<GetOAuthUrlActionResult> GetOAuthLiveDepositUrl(IPublicCancellationToken token)
            => CreateBrokerOAuthUrl(OAuthUrlType.DepositLiveAccount, true, token);
        
        public Task<GetOAuthUrlActionResult> GetOAuthDemoDepositUrl(IPublicCancellationToken token)
            => CreateBrokerOAuthUrl(OAuthUrlType.DepositDemoAccount, true, token);

        public Task<GetOAuthUrlActionResult> GetOAuthDemoWithdrawalUrl(IPublicCancellationToken token)
            => CreateBrokerOAuthUrl(OAuthUrlType.WithdrawalDemoAccount, true, token);

        public Task<GetOAuthUrlActionResult> GetOAuthLiveWithdrawalUrl(IPublicCancellationToken token)
            => CreateBrokerOAuthUrl(OAuthUrlType.WithdrawalLiveAccount, true, token);
        
        /// <summary>
        /// Public entry that also accepts a caller-supplied URL. A null or empty baseUrl yields
        /// WrongSettings without contacting the server.
        /// </summary>
        public async Task<GetOAuthUrlActionResult> GetOAuthUrl(string baseUrl, bool isTraderLogin, IPublicCancellationToken cancellationToken)
        {
            if (baseUrl.IsNullOrEmpty())
            {
                return new GetOAuthUrlActionResult(GetOAuthUrlActionError.WrongSettings);
            }

            // Only the selected branch is awaited, so exactly one token request is made per call.
            var getOAuthUrl = isTraderLogin
                ? await GetOAuthUrlForTraderLogin(baseUrl, cancellationToken)
                : await GetOAuthUrlForNonTraderLogin(baseUrl, cancellationToken);

            return getOAuthUrl;
        }

        private async Task<GetOAuthUrlActionResult> CreateBrokerOAuthUrl(
            OAuthUrlType oAuthUrlType,
            bool isTraderLogin,
            IPublicCancellationToken cancellationToken)
        {
            // Waits until the settings section is ready, so the Section properties read below are
            // populated.
            await _brokerOAuthSettingsSection.ReadyAsync(cancellationToken);

            // Maps each type to its settings property. The throwing arm is reached only by a type
            // value with no matching arm here.
            var baseUrl = oAuthUrlType switch
            {
                OAuthUrlType.CreateLiveAccount => _brokerOAuthSettingsSection.Section.LiveAccountCreationPageUrl,
                OAuthUrlType.CreateDemoAccount => _brokerOAuthSettingsSection.Section.DemoAccountCreationPageUrl,
                OAuthUrlType.ManageCredentials => _brokerOAuthSettingsSection.Section.CredentialsChangingPageUrl,
                OAuthUrlType.DeleteAccount => _brokerOAuthSettingsSection.Section.AccountDeletionPageUrl,
                OAuthUrlType.DepositLiveAccount => _brokerOAuthSettingsSection.Section.LiveAccountsDepositPageUrl,
                OAuthUrlType.DepositDemoAccount => _brokerOAuthSettingsSection.Section.DemoAccountsDepositPageUrl,
                OAuthUrlType.WithdrawalLiveAccount => _brokerOAuthSettingsSection.Section.LiveAccountsWithdrawalPageUrl,
                OAuthUrlType.WithdrawalDemoAccount => _brokerOAuthSettingsSection.Section.DemoAccountsWithdrawalPageUrl,
                _ => throw new ArgumentOutOfRangeException(nameof(oAuthUrlType), oAuthUrlType, "unknown OAuthUrlType")
            };

            return await GetOAuthUrl(baseUrl, isTraderLogin, cancellationToken);
        }

        private async Task<GetOAuthUrlActionResult> GetOAuthUrlForTraderLogin(string baseUrl, IPublicCancellationToken cancellationToken)
        {
            // Waits for the account provider before reading the login. With no current account,
            // traderLogin comes from a null-conditional read.
            await _currentTraderAccountProvider.ReadyAsync(cancellationToken);
            var traderLogin = _currentTraderAccountProvider.CurrentTraderAccount?.TraderLogin;

            var oneTimeTokenForActionRequestResult = await SendOneTimeTokenForActionRequest(cancellationToken);

            // A failed token request is returned as its error (AuthorizationError or
            // RequestError), and no URL is built.
            if (!oneTimeTokenForActionRequestResult.Succeed)
            {
                return new GetOAuthUrlActionResult(oneTimeTokenForActionRequestResult.Error);
            }

            // Parameter order here is lang, theme, account, source, token. The lang value is null
            // when no CId user is logged in.
            var oAuthUrl = _addParametersToUrlServiceIfNeeded.AddParameters(
                baseUrl,
                ("lang", _cIdLoggedInUserService.LoggedInUser?.PreferredLanguage),
                ("theme", _themeProvider.MainThreadTheme.ToAnalyticString()),
                ("account", traderLogin.ToString()),
                ("source", _platformKindProvider.GetStringForGetRequest()),
                ("token", oneTimeTokenForActionRequestResult.OneTimeToken)
            );

            // partnerId goes in a second AddParameters call, and only when the value has
            // characters, so an empty id adds nothing.
            if (_partnerIdValueSource.Value.HasChars())
            {
                oAuthUrl = _addParametersToUrlServiceIfNeeded.AddParameters(
                    oAuthUrl,
                    ("partnerId", _partnerIdValueSource.Value)
                );
            }

            return new GetOAuthUrlActionResult(oAuthUrl.NotNull());
        }

        /// <summary>
        /// Same as the trader path but without the account parameter, and it does not wait for the
        /// account provider before requesting the token.
        /// </summary>
        private async Task<GetOAuthUrlActionResult> GetOAuthUrlForNonTraderLogin(string baseUrl, IPublicCancellationToken cancellationToken)
        {
            var oneTimeTokenForActionRequestResult = await SendOneTimeTokenForActionRequest(cancellationToken);

            if (!oneTimeTokenForActionRequestResult.Succeed)
            {
                return new GetOAuthUrlActionResult(oneTimeTokenForActionRequestResult.Error);
            }

            var oAuthUrl = _addParametersToUrlServiceIfNeeded.AddParameters(
                baseUrl,
                ("lang", _cIdLoggedInUserService.LoggedInUser?.PreferredLanguage),
                ("theme", _themeProvider.MainThreadTheme.ToAnalyticString()),
                ("source", _platformKindProvider.GetStringForGetRequest()),
                ("token", oneTimeTokenForActionRequestResult.OneTimeToken)
            );

            if (_partnerIdValueSource.Value.HasChars())
            {
                oAuthUrl = _addParametersToUrlServiceIfNeeded.AddParameters(
                    oAuthUrl,
                    ("partnerId", _partnerIdValueSource.Value)
                );
            }

            return new GetOAuthUrlActionResult(oAuthUrl.NotNull());
        }

        /// <summary>
        /// Returns success with the server's one-time token, or failure with an empty token and an
        /// error code chosen by whether an in-app token was sent.
        /// </summary>
        private async Task<OneTimeTokenForActionRequestResult> SendOneTimeTokenForActionRequest(
            IPublicCancellationToken cancellationToken)
        {
            // The broker name comes from the current trader account, falling back to the build's
            // OriginalImmutableSimplifiedName when there is no current account.
            var oneTimeTokenForActionReq = new ProtoCIDBrokerOneTimeTokenForActionReq
            {
                BrokerName = _currentTraderAccountProvider.CurrentTraderAccount?.BrokerName
                             ?? _buildConfiguration.OriginalImmutableSimplifiedName
            };

            // The in-app token is attached only when one is persisted. Whether it was attached
            // also decides the error classification below.
            var gotToken = _cIdLoginPersistenceManager.TryGetInAppToken(out var token);
            if (gotToken)
            {
                oneTimeTokenForActionReq.InappToken = token;
            }

            // The request is sent only after the communicator reports ready.
            await _cIdCommunicator.ReadyAsync(cancellationToken);
            var oneTimeTokenForActionRes = await _cIdCommunicator.SendRequestAsTask<ProtoCIDBrokerOneTimeTokenForActionRes>(
                oneTimeTokenForActionReq,
                cancellationToken
            );

            // Failure with an in-app token attached maps to AuthorizationError; failure without
            // one maps to RequestError.
            if (!oneTimeTokenForActionRes.Succeed)
            {
                return gotToken 
                    ? new OneTimeTokenForActionRequestResult(false, string.Empty, GetOAuthUrlActionError.AuthorizationError) 
                    : new OneTimeTokenForActionRequestResult(false, string.Empty, GetOAuthUrlActionError.RequestError);
            }

            // On success the response is asserted non-null, and its OneTimeToken becomes the token
            // URL parameter.
            var oneTimeToken = oneTimeTokenForActionRes.Response.NotNull().OneTimeToken;
            return new OneTimeTokenForActionRequestResult(true, oneTimeToken, GetOAuthUrlActionError.RequestSuccess);
        }

        /// <summary>
        /// One member per public shortcut, used only to choose which settings URL to load.
        /// </summary>
        private enum OAuthUrlType
        {
            CreateLiveAccount,
            CreateDemoAccount,
            ManageCredentials,
            DeleteAccount,
            DepositLiveAccount,
            DepositDemoAccount,
            WithdrawalLiveAccount,
            WithdrawalDemoAccount
        }

        /// <summary>
        /// Internal result carrier. On failure Succeed is false and OneTimeToken is empty. On
        /// success Error is RequestSuccess.
        /// </summary>
        private record OneTimeTokenForActionRequestResult(
            bool Succeed,
            string OneTimeToken,
            GetOAuthUrlActionError Error);
    }
}
