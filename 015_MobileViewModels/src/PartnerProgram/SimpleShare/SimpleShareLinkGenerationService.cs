/*
 * Builds the simple-share invite link from the build's referral URL base plus query parameters,
 * with readiness inherited from ReadyStatusWrapper around the main connection status provider.
 * Callers check IsReady, or listen for its change, before calling GetLink, which throws when not
 * ready. Every link marks itself as a simple share and names the original broker. The logged-in
 * user's nickname is added only for non-hosted builds whose current broker configuration enables
 * the invite app.
 */
using System;
using Core.BrokerConfiguration;
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Parameters;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.PartnerProgram.SimpleShare
{
    [Export(Kind = InstanceKind.SingleInstancePerOwnerContainer, ExportAs = [typeof(ISimpleShareLinkGenerationService)])]
    public sealed class SimpleShareLinkGenerationService : ReadyStatusWrapper, ISimpleShareLinkGenerationService
    {
        /// <summary>
        /// These are the query parameter names as they appear in the generated URL.
        /// </summary>
        private const string NicknameParameterKey = "u";
        private const string BrokerNameParameterKey = "brokername";
        private const string SimpleShareKey = "simpleShare";

        private readonly IAddParametersToUrlServiceIfNeeded _addParametersToUrlServiceIfNeeded;
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICIdMainConnectionStatusProvider _cIdMainConnectionStatusProvider;

        public SimpleShareLinkGenerationService(
            ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider,
            IBuildConfiguration buildConfiguration,
            IAddParametersToUrlServiceIfNeeded addParametersToUrlServiceIfNeeded,
            IBrokerConfigurationRepository brokerConfigurationRepository)
            : base(cIdMainConnectionStatusProvider)
        {
            _cIdMainConnectionStatusProvider = cIdMainConnectionStatusProvider;
            _buildConfiguration = buildConfiguration;
            _addParametersToUrlServiceIfNeeded = addParametersToUrlServiceIfNeeded;
            _brokerConfigurationRepository = brokerConfigurationRepository;
        }

        public string GetLink()
        {
            // Readiness belongs to the wrapped connection status provider, so a link is built only
            // while that provider reports ready.
            if (!IsReady)
            {
                throw new InvalidOperationException("Cannot access GetLink when not ready");
            }

            var url = _buildConfiguration.PartnerInfo.ReferralUrlBase;
            var urlParameters = GetUrlParameters();
            // Appending the pairs is delegated to the helper, and the base URL is kept untrimmed.
            return _addParametersToUrlServiceIfNeeded.AddParametersWithoutTrimmingUrl(url, urlParameters);
        }

        private (string, string)[] GetUrlParameters()
        {
            // For example, a hosted build yields simpleShare=yes and brokername only, even with
            // the invite app enabled. A non-hosted build with it enabled also gets u set to the
            // nickname.
            if (_buildConfiguration.CrossBrokerType == Core.BrokerConfiguration.CrossBrokerType.Hosted || !_brokerConfigurationRepository.CurrentBrokerConfiguration.IsInviteAppEnabled)
            {
                return [
                    (SimpleShareKey, "yes"),
                    (BrokerNameParameterKey, _buildConfiguration.OriginalImmutableSimplifiedName)
                    ];
            }

            // The nickname value is null when no user is logged in, and the parameter helper
            // receives it as is.
            return [
                (SimpleShareKey, "yes"),
                (BrokerNameParameterKey, _buildConfiguration.OriginalImmutableSimplifiedName),
                (NicknameParameterKey, _cIdMainConnectionStatusProvider.LoggedInUser?.Nickname)
                    ];
        }
    }
}
