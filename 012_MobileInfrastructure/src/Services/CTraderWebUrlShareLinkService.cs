/*
 * Builds a share link on the configured web host and hands it to the platform share service.
 * Derived classes call ShareLink with a path relative to CTraderWebUrl. The resulting absolute URI
 * goes through the parameter-adding service together with the pairs from GetParameters, which
 * depend on the build's cross-broker type, the current broker configuration and the logged-in
 * user's nickname. The finished link is then shared with or without a title.
 */
using System.Threading.Tasks;
using Core.BrokerConfiguration;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;
using Mobile.Domain.Parameters;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Services
{
    public abstract class CTraderWebUrlShareLinkService
    {
        /// <summary>
        /// Query key under which the logged-in user's nickname is appended to shared links.
        /// </summary>
        public const string NicknameParameterKey = "u";

        private readonly IAddParametersToUrlServiceIfNeeded _addParametersToUrlServiceIfNeeded;
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICIdLoggedInUserService _loggedInUserService;
        private readonly IShareLinkService _shareLinkService;

        protected CTraderWebUrlShareLinkService(IShareLinkService shareLinkService,
            IBuildConfiguration buildConfiguration,
            ICIdLoggedInUserService loggedInUserService,
            IAddParametersToUrlServiceIfNeeded addParametersToUrlServiceIfNeeded,
            IBrokerConfigurationRepository brokerConfigurationRepository)
        {
            _shareLinkService = shareLinkService;
            _buildConfiguration = buildConfiguration;
            _loggedInUserService = loggedInUserService;
            _addParametersToUrlServiceIfNeeded = addParametersToUrlServiceIfNeeded;
            _brokerConfigurationRepository = brokerConfigurationRepository;
        }

        protected async Task ShareLink(string relativeUriWithParameter, string shareTitle = "")
        {
            // Resolution follows System.Uri rules: a base path ending in a/ plus b?x=1 yields
            // a/b?x=1, while a base path a without the trailing slash yields /b?x=1, and a
            // relative value starting with / replaces the base path entirely.
            var ctraderWebUri = new Uri(new Uri(_buildConfiguration.CTraderWebUrl), relativeUriWithParameter);

            var referralLink = _addParametersToUrlServiceIfNeeded.AddParameters(ctraderWebUri.AbsoluteUri,
                GetParameters()).NotNull();

            // A null or empty title selects the share overload that takes no title.
            if (shareTitle.IsNullOrEmpty())
            {
                await _shareLinkService.Share(referralLink);
            }
            else
            {
                await _shareLinkService.Share(referralLink, shareTitle);
            }
        }

        /// <summary>
        /// Returns no pairs for a build whose cross-broker type is Ctrader, or when the current
        /// broker has the invite app disabled; otherwise returns one pair, whose value is null when
        /// LoggedInUser is null.
        /// </summary>
        private (string Key, string Value)[] GetParameters()
        {
            var brokerPartnerSettings = _brokerConfigurationRepository.CurrentBrokerConfiguration;
            if (_buildConfiguration.CrossBrokerType == CrossBrokerType.Ctrader ||
                !brokerPartnerSettings.IsInviteAppEnabled)
            {
                return Array.Empty<(string Key, string Value)>();
            }

            return new ValueTuple<string, string>[]
            {
                new(NicknameParameterKey, this._loggedInUserService.LoggedInUser?.Nickname),
            };
        }
    }
}
