/*
 * Immutable snapshot of a strategy provider's account and offer data: balance, fees, minimum
 * investment, dates, privacy and plant status, plus time-weighted ROI per period. Every value is
 * set once in the constructor and stored as passed, with no range checks. The only derived member
 * picks the All period's ROI out of that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Domain.Copy.StrategyProviders
{
    public class StrategyProviderDetails : IStrategyProviderDetails
    {
        public StrategyProviderDetails(
            decimal balance,
            decimal commissionRate,
            string depositCurrency,
            int depositCurrencyDigits,
            string description,
            decimal leverage,
            bool isLive,
            bool liveOnly,
            long traderLogin,
            string plantId,
            string environment,
            decimal managementFeePercent,
            decimal? minInvestment,
            decimal? minInvestmentInUsd,
            decimal mirroringFundsInUsd,
            decimal performanceFeePercent,
            DateTime traderRegistrationUtcTime,
            DateTime creationUtcTime,
            IReadOnlyList<PeriodTWRoi> periodTwroi,
            string userNickname,
            PlantStatus plantStatus,
            PrivacySettings privacySettings,
            JMVisibility jmVisibility)
        {
            Balance = balance;
            CommissionRate = commissionRate;
            DepositCurrency = depositCurrency;
            DepositCurrencyDigits = depositCurrencyDigits;
            Description = description;
            Leverage = leverage;
            IsLive = isLive;
            LiveOnly = liveOnly;
            TraderLogin = traderLogin;
            PlantId = plantId;
            Environment = environment;
            ManagementFeePercent = managementFeePercent;
            MinInvestment = minInvestment;
            MinInvestmentInUsd = minInvestmentInUsd;
            MirroringFundsInUsd = mirroringFundsInUsd;
            PerformanceFeePercent = performanceFeePercent;
            // Both times are stored as given; the constructor does not convert them to UTC.
            TraderRegistrationUtcTime = traderRegistrationUtcTime;
            CreationUtcTime = creationUtcTime;
            PeriodTwroi = periodTwroi;
            UserNickname = userNickname;
            PlantStatus = plantStatus;
            PrivacySettings = privacySettings;
            // The jmVisibility argument is exposed under the name ShowOpenPositions.
            ShowOpenPositions = jmVisibility;
        }

        public JMVisibility ShowOpenPositions { get; }
        public bool LiveOnly { get; }

        public decimal Balance { get; }
        public decimal CommissionRate { get; }
        public string DepositCurrency { get; }
        public int DepositCurrencyDigits { get; }
        public string Description { get; }
        public decimal Leverage { get; }
        public bool IsLive { get; }
        public long TraderLogin { get; }
        public string PlantId { get; }
        public string Environment { get; }
        public decimal ManagementFeePercent { get; }
        /// <summary>
        /// Both minimum investment amounts are nullable, unlike the other amounts here.
        /// </summary>
        public decimal? MinInvestment { get; }
        public decimal? MinInvestmentInUsd { get; }
        public decimal MirroringFundsInUsd { get; }
        public decimal PerformanceFeePercent { get; }
        public DateTime TraderRegistrationUtcTime { get; }
        public DateTime CreationUtcTime { get; }
        /// <summary>
        /// Finds the entry whose period is All and returns its Roi, or 0 when there is none.
        /// SingleOrDefault throws if more than one All entry exists, and a null PeriodTwroi list
        /// throws as well. Example: entries Month 3.5 and All 12.0 give 12.0, while Month 3.5 alone
        /// gives 0.
        /// </summary>
        public decimal ProviderAllTimeTwroi =>
            PeriodTwroi.SingleOrDefault(periodRoi => periodRoi.TimeFrameRoi == StrategyRoiPeriod.All)?.Roi ?? 0;

        public IReadOnlyList<PeriodTWRoi> PeriodTwroi { get; }
        public string UserNickname { get; }
        public PlantStatus PlantStatus { get; }
        public PrivacySettings PrivacySettings { get; }
    }
}
