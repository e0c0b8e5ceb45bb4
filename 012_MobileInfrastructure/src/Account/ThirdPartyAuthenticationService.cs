/*
 * Signs the user in to CId with an external token from one of three providers. Each public method
 * first records the registration method, then requests a token from its provider and passes the
 * result to a shared handler. The handler stops on a failed token request, or else logs in through
 * the connection manager with the token and the keep-logged-in choice. Progress around the awaits
 * is logged for the provider token request and the CId login.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.CId;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.ThirdPartyAuthentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.CId;

namespace Mobile.Infrastructure.Account
{
    [Export(typeof(IThirdPartyAuthenticationService))]
    public class ThirdPartyAuthenticationService : IThirdPartyAuthenticationService
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ThirdPartyAuthenticationService));
        private readonly IAppleTokenProvider _appleTokenProvider;
        private readonly IConnectionManager _connectionManager;
        private readonly ICurrentRegistrationMethodService _currentRegistrationMethodService;
        private readonly IFacebookTokenProvider _facebookTokenProvider;
        private readonly IGoogleTokenProvider _googleTokenProvider;


        public ThirdPartyAuthenticationService(IFacebookTokenProvider facebookTokenProvider, IGoogleTokenProvider googleTokenProvider,
            IAppleTokenProvider appleTokenProvider, IConnectionManager connectionManager, ICurrentRegistrationMethodService currentRegistrationMethodService)
        {
            _googleTokenProvider = googleTokenProvider;
            _appleTokenProvider = appleTokenProvider;
            _connectionManager = connectionManager;
            _facebookTokenProvider = facebookTokenProvider;
            _currentRegistrationMethodService = currentRegistrationMethodService;
        }

        public async Task<CIdAuthenticationResult> LoginWithFacebookAsync(bool keepLoggedIn)
        {
            // Set before the token request, so the registration method stays recorded even if the
            // token request fails.
            _currentRegistrationMethodService.RegistrationMethod = CIdAccountRegistrationMethod.Facebook;
            _logger.Info(FormattableString.Invariant($"Begin await {nameof(_facebookTokenProvider.RequestToken)}"));
            var tokenResult = await _facebookTokenProvider.RequestToken();
            _logger.Info(FormattableString.Invariant($"End await {nameof(_facebookTokenProvider.RequestToken)}"));
            return await HandleThirdPartyAuthenticationResult(ExternalTokenType.Facebook, tokenResult, keepLoggedIn);
        }

        public async Task<CIdAuthenticationResult> LoginWithGoogleAccountAsync(bool keepLoggedIn)
        {
            _currentRegistrationMethodService.RegistrationMethod = CIdAccountRegistrationMethod.Google;
            var tokenResult = await _googleTokenProvider.RequestToken();
            return await HandleThirdPartyAuthenticationResult(ExternalTokenType.Google, tokenResult, keepLoggedIn);
        }

        public async Task<CIdAuthenticationResult> LoginWithAppleAccountAsync(bool keepLoggedIn)
        {
            _currentRegistrationMethodService.RegistrationMethod = CIdAccountRegistrationMethod.Apple;
            var tokenResult = await _appleTokenProvider.RequestToken();
            return await HandleThirdPartyAuthenticationResult(ExternalTokenType.Apple, tokenResult, keepLoggedIn);
        }

        /// <summary>
        /// A failed token request returns a failed result carrying the provider's error, and no CId
        /// login is attempted.
        /// </summary>
        private async Task<CIdAuthenticationResult> HandleThirdPartyAuthenticationResult(ExternalTokenType tokenType, RequestExternalTokenResult tokenResult, bool keepLoggedIn)
        {
            if (!tokenResult.Succeed)
            {
                return new CIdAuthenticationResult(false, tokenResult.Error);
            }

            return await LoginToCIdWithExternalToken(tokenType, tokenResult.Token, keepLoggedIn);
        }

        private async Task<CIdAuthenticationResult> LoginToCIdWithExternalToken(ExternalTokenType tokenType, string token, bool keepLoggedIn)
        {
            _logger.Info(FormattableString.Invariant($"Begin await {nameof(_connectionManager.LoginToCIdWithExternalToken)}"));
            // HandleCancellation yields null when the login is cancelled, and that case is handled
            // below.
            var tokenAuthenticationResult = await _connectionManager.LoginToCIdWithExternalToken(token, tokenType, keepLoggedIn).HandleCancellation();
            if (tokenAuthenticationResult == null)
            {
                _logger.Info(FormattableString.Invariant($"End await {nameof(_connectionManager.LoginToCIdWithExternalToken)}. Promise was cancelled"));
                // A cancelled login is reported as a failure with an empty error message, so
                // callers cannot tell it apart by the error text.
                return new CIdAuthenticationResult(false, new Error(string.Empty));
            }

            _logger.Info(
                FormattableString.Invariant($"End await {nameof(_connectionManager.LoginToCIdWithExternalToken)}. {nameof(tokenAuthenticationResult)}: {tokenAuthenticationResult.FormatForLog()}"));
            // On success a new plain success result is returned instead of the connection
            // manager's result. Failures pass that result through unchanged, with its error.
            return tokenAuthenticationResult.Succeed ? new CIdAuthenticationResult(true) : tokenAuthenticationResult;
        }
    }
}
