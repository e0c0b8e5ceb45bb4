/*
 * Reads partner and marketing parameters from a deep link's query string and hands them to storage
 * services. A save call parses the link and caches the parsed collection in _parameters. It then
 * forwards the nickname with the link to the sponsor repository, the five UTM values to UTM
 * storage and a non-blank token to OAuth token storage. TryGetNickname reads that cached
 * collection, so it reflects only the latest save call and reports false before any call.
 */
using System;
using System.Collections.Specialized;
using System.Web;

using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;

using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Social;
using Mobile.ViewModels.Services.Advertising;

namespace Mobile.Infrastructure.Partner
{
    [Export(typeof(ICTraderDeepLinkIBParametersDetector))]
    public class CTraderDeepLinkIBParametersDetector: ICTraderDeepLinkIBParametersDetector
    {
        const string NicknameParameterName = "u";
        const string UtmTermParameterName = "utm_term";
        const string UtmGclidParameterName = "utm_gclid";
        const string UtmSourceParameterName = "utm_source";
        const string UtmMediumParameterName = "utm_medium";
        const string UtmCampaignParameterName = "utm_campaign";
        const string TokenParameterName = "token";

        static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CTraderDeepLinkIBParametersDetector));
        
        private readonly IOAuthTokenStorage _oAuthTokenStorage;
        private readonly ISponsorInfoRepository _sponsorInfoRepository;
        private readonly IUtmParametersStorage _utmParametersStorage;
        
        /// <summary>
        /// Replaced on every save call, including with null when the link is null or not a valid
        /// URI, which clears any earlier nickname.
        /// </summary>
        private NameValueCollection _parameters;

        public CTraderDeepLinkIBParametersDetector(
            ISponsorInfoRepository sponsorInfoRepository, 
            IUtmParametersStorage utmParametersStorage,
            IOAuthTokenStorage oAuthTokenStorage)
        {
            _sponsorInfoRepository = sponsorInfoRepository;
            _utmParametersStorage = utmParametersStorage;
            _oAuthTokenStorage = oAuthTokenStorage;
        }

        public void SaveIBParametersFromDeepLinkIfExist(string? deepLink)
        {
            _parameters = GetAllParameters(deepLink);

            if (_parameters == null)
                return;

            SaveIBParameters(_parameters, deepLink);
        }

        public bool TryGetNickname(out string nickname)
        {
            if (_parameters == null)
            {
                nickname = string.Empty;
                return false;
            }

            // A missing "u" parameter becomes an empty string, so the out value is never null.
            nickname = _parameters[NicknameParameterName] ?? string.Empty;

            return nickname.HasChars();
        }

        private void SaveIBParameters(NameValueCollection parameters, string deepLink)
        {
            var username = parameters[NicknameParameterName];
            // An empty "u=" parses to an empty string, not null, so it is still forwarded for
            // attribution.
            if (username != null)
            {
                _sponsorInfoRepository.AttributeWithLink(username, deepLink);
            }

            // Called on every parsed link, even when no UTM keys are present; absent keys are
            // passed as null.
            _utmParametersStorage.SetParameters(
                parameters[UtmSourceParameterName],
                parameters[UtmMediumParameterName],
                parameters[UtmCampaignParameterName],
                parameters[UtmTermParameterName],
                parameters[UtmGclidParameterName]);

            var accessToken = parameters[TokenParameterName];
            // Empty or whitespace-only tokens are skipped, so an existing stored token is left
            // untouched.
            if (!string.IsNullOrWhiteSpace(accessToken))
            {
                _oAuthTokenStorage.Set(accessToken);
            }
        }

        private static NameValueCollection GetAllParameters(string deepLink)
        {
            if (deepLink == null)
                return null;

            try
            {
                Uri uri = new Uri(deepLink);
                return HttpUtility.ParseQueryString(uri.Query);
            }
            catch (FormatException e)
            {
                // Returning null turns the save into a no-op and makes TryGetNickname report
                // false.
                _logger.Info("Deep link is not a valid URI", e.Message);
                return null;
            }
        }
    }
}
