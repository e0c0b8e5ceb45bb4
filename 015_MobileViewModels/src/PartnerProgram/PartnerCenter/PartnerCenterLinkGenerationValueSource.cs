/*
 * Computes the partner referral link as a per-dependency value source, and CalculateValue must run
 * on the main thread. Accounts that are not partners, and a missing trader id, give an empty
 * string rather than null. Otherwise the link is the build's referral URL base with query
 * parameters for the cTrader web link, plant id, environment name, trader id, broker name and the
 * logged-in user's nickname.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.Domain.Parameters;
using Mobile.Domain.User;
using Mobile.Domain.ValueSources;
using System;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter
{
    [Export(Kind = InstanceKind.SingleInstancePerOwnerContainer, ExportAs = [typeof(IPartnerCenterLinkGenerationValueSource)])]
    public class PartnerCenterLinkGenerationValueSource : ValueSourcePerDependency<string>, IPartnerCenterLinkGenerationValueSource
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICIdMainConnectionStatusProvider _cIdMainConnectionStatusProvider;
        private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

        protected override string CalculateValue()
        {
            ThreadAssert.IsMain();
            // An empty string is the "no link" result here and in the trader-id check below.
            if (!_tradingAccountInfoRepository.TradingAccountInfo.IsPartner)
            {
                return string.Empty;
            }

            // This is null both when there is no current trader account and when that account has
            // no trader id, and either case gives an empty link.
            var traderId = _currentTraderAccountProvider.CurrentTraderAccount?.TraderId;

            if (traderId == null)
            {
                return string.Empty;
            }

            var urlBase = _buildConfiguration.PartnerInfo.ReferralUrlBase;

            // The web link is percent-encoded because it is embedded as a query value, and a null
            // link becomes an empty value. For example, an '&' inside it is sent as %26 instead of
            // splitting the query.
            var getPartnerLink = Uri.EscapeDataString(_buildConfiguration.PartnerInfo.GetCTraderWebLink() ?? string.Empty);
            var plantIid = _brokerConfigurationRepository.CurrentBrokerConfiguration.PlantId;

            // The environment is the account type written as a lowercase, non-localized string.
            var environmentName = _tradingAccountInfoRepository.TradingAccountInfo.Type.ToLowercaseNotLocalizedString();
            var immutableSimplifiedName = _brokerConfigurationRepository.CurrentBrokerConfiguration.ImmutableSimplifiedName;

            var nickName = Uri.EscapeDataString(_cIdMainConnectionStatusProvider.LoggedInUser?.Nickname ?? string.Empty);

            //nickname is already escaped when passing the nickname!
            return $"{urlBase}?url={getPartnerLink}&ibPlantId={plantIid}&ibEnvironmentName={environmentName}&ibTraderId={traderId}&brokerName={immutableSimplifiedName}&u={nickName}";
        }
    }
}
