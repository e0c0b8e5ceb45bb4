/*
 * Answers which fields of a deal-details screen to show. The answers come from the build
 * configuration's broker flag and the trading account info. Each property reads the repository's
 * TradingAccountInfo again on every get, with no caching.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;

namespace Mobile.ViewModels.DealDetails
{
    [Export(InstanceKind.SingleForProcess, typeof(IDealDetailsFieldsVisibilityProvider))]
    public sealed class DealDetailsFieldsVisibilityProvider : IDealDetailsFieldsVisibilityProvider
    {
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

        public DealDetailsFieldsVisibilityProvider(
            ITradingAccountInfoRepository tradingAccountInfoRepository,
            IBuildConfiguration buildConfiguration)
        {
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            _buildConfiguration = buildConfiguration;
        }

        /// <summary>
        /// USD volumes show only when the build is not Elronex, the account is not Demo, and the
        /// account is not fake spread betting.
        /// </summary>
        public bool AreUsdVolumesVisible => !_buildConfiguration.IsElronexBroker &&
                                            _tradingAccountInfoRepository.TradingAccountInfo.TraderAccountType !=
                                            AccountType.Demo &&
                                            !_tradingAccountInfoRepository.TradingAccountInfo.IsFakeSpreadBetting;

        /// <summary>
        /// Same as the USD volume rule minus the spread-betting check, so a fake spread-betting
        /// live account shows these fields but not USD volumes.
        /// </summary>
        public bool AreClientBuySellFieldsVisible => !_buildConfiguration.IsElronexBroker &&
                                                     _tradingAccountInfoRepository.TradingAccountInfo
                                                         .TraderAccountType !=
                                                     AccountType.Demo;

        /// <summary>
        /// This and the other single-flag fields depend only on the build's broker flag, not on the
        /// account.
        /// </summary>
        public bool IsSpotPriceVisible => !_buildConfiguration.IsElronexBroker;

        public bool IsChannelVisible => !_buildConfiguration.IsElronexBroker;

        public bool IsMatchingTimeVisible => !_buildConfiguration.IsElronexBroker;

        public bool IsExecutionTimeVisible => !_buildConfiguration.IsElronexBroker;

        public bool AreCommissionsAndFeesVisible => !_buildConfiguration.IsElronexBroker;

        /// <summary>
        /// Depends only on the account: swaps are hidden for a swap-free account in every build.
        /// </summary>
        public bool AreSwapsVisible => !_tradingAccountInfoRepository.TradingAccountInfo.IsSwapFree;

        public bool IsFilledVolumeVisible => !_buildConfiguration.IsElronexBroker;
    }
}
