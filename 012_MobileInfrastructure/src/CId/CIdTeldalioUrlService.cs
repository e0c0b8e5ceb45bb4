/*
 * Builds an account-settings URL that carries a one-time auth token, a session id and a language
 * in its query string. It first waits for the CId communicator, then requests the token through
 * IRequestOneTimeAuthTokenService, then sends its own session-id request. If the token or the
 * session id comes back null, it returns a NotReady result and builds no URL.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Configurations;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Extensions;
using Mobile.Infrastructure.Server.QualityStatistics;

namespace Mobile.Infrastructure.CId
{
    [Export(typeof(ICIdTeldalioUrlService))]
    public class CIdTeldalioUrlService : ICIdTeldalioUrlService
    {
        private const string TeldalioAccountSettingsLink = "https://account.example/my/settings/accounts";

        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly ICIdLoggedInUserService _cIdLoggedInUserService;
        private readonly IRequestOneTimeAuthTokenService _requestOneTimeAuthTokenService;

        public CIdTeldalioUrlService(ICIdCommunicator cIdCommunicator, IRequestOneTimeAuthTokenService requestOneTimeAuthTokenService, ICIdLoggedInUserService cIdLoggedInUserService)
        {
            _cIdCommunicator = cIdCommunicator;
            _requestOneTimeAuthTokenService = requestOneTimeAuthTokenService;
            _cIdLoggedInUserService = cIdLoggedInUserService;
        }

        /// <summary>
        /// The token is requested before the session id, which is the reverse of the order
        /// CIdUrlService uses. Returning early on the token failure means no session-id request is
        /// sent.
        /// </summary>
        public async Task<GetUrlActionResult> GetAccountSettingsUrl(IPublicCancellationToken token)
        {
            await _cIdCommunicator.ReadyAsync(token);

            string oneTimeAuthToken = await _requestOneTimeAuthTokenService.RequestToken(token);
            if (oneTimeAuthToken == null)
            {
                return new GetUrlActionResult(GetUrlActionError.NotReady);
            }

            string sessionId = await GetSessionId(token);
            if (sessionId == null)
            {
                return new GetUrlActionResult(GetUrlActionError.NotReady);
            }

            // If there is no logged-in user, or the user has no preferred language, "en" is used.
            string preferredLanguage = _cIdLoggedInUserService.LoggedInUser?.PreferredLanguage ?? "en";

            var queryStringBuilder = new QueryStringBuilder();
            queryStringBuilder.Add("oneTimeAuthToken", oneTimeAuthToken);
            queryStringBuilder.Add("product", "mobile");
            queryStringBuilder.Add("lang", preferredLanguage);
            queryStringBuilder.Add("sessionId", sessionId);

            // An example result is the fixed link, then "?", then oneTimeAuthToken, product, lang
            // and sessionId in the order they were added.
            return new GetUrlActionResult($"{TeldalioAccountSettingsLink}?{queryStringBuilder.ToString()}");
        }

        /// <summary>
        /// Returns null when the request did not succeed, so the caller can treat a failed request
        /// and a missing response in the same way.
        /// </summary>
        private async Task<string> GetSessionId(IPublicCancellationToken token)
        {
            RequestResult<ProtoCHGetSessionIdRes> requestResult = await _cIdCommunicator.SendRequestAsTask<ProtoCHGetSessionIdRes>(new ProtoCHGetSessionIdReq(), token);
            return requestResult.Succeed ? requestResult.Response.SessionId : null;
        }
    }
}
