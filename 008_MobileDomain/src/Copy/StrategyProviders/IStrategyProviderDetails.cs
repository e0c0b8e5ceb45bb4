/*
 * Read-only profile and financial figures of a strategy provider: balance, leverage, fees, minimum
 * investment, mirrored funds in USD, ROI values, timestamps, plant status, privacy and
 * open-position visibility. MinInvestment and MinInvestmentInUsd are nullable, so a provider may
 * carry no minimum.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Copy.PlantStatuses;

namespace Mobile.Domain.Copy.StrategyProviders
{
    public interface IStrategyProviderDetails
    {
        JMVisibility ShowOpenPositions { get; }
        decimal Balance { get; }
        decimal CommissionRate { get; }
        string DepositCurrency { get; }
        int DepositCurrencyDigits { get; }
        string Description { get; }
        decimal Leverage { get; }
        bool IsLive { get; }
        bool LiveOnly { get; }
        long TraderLogin { get; }
        string PlantId { get; }
        string Environment { get; }
        decimal ManagementFeePercent { get; }
        decimal? MinInvestment { get; }
        decimal? MinInvestmentInUsd { get; }
        decimal MirroringFundsInUsd { get; }
        decimal PerformanceFeePercent { get; }
        DateTime TraderRegistrationUtcTime { get; }
        DateTime CreationUtcTime { get; }
        decimal ProviderAllTimeTwroi { get; }
        /// <summary>
        /// Per-period values, as opposed to the single all-time figure in ProviderAllTimeTwroi.
        /// </summary>
        IReadOnlyList<PeriodTWRoi> PeriodTwroi { get; }
        string UserNickname { get; }
        PlantStatus PlantStatus { get; }
        PrivacySettings PrivacySettings { get; }
    }
}
