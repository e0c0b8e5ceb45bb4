/*
 * Implements the ICopyStrategyEventInfo held by the started, stopped and removed copy items. It
 * bundles return data, fees, minimum investments, provider name and id, and the trader account,
 * all set once and exposed read-only.
 */
using System.Collections.Generic;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Domain.Blotter.Events;

public sealed class CopyStrategyEventInfo : ICopyStrategyEventInfo
{
    /// <summary>
    /// Nullable fees and minimums stay null when they are not given; nothing checks that
    /// MinInvestment and MinInvestmentInUsd agree, or that the percentages lie in any range.
    /// </summary>
    public CopyStrategyEventInfo(
        IReadOnlyList<Roi> rois,
        decimal allTimeTwroiRate,
        string depositCurrency,
        string strategyProviderName,
        long strategyProviderId,
        decimal? minInvestment,
        decimal? minInvestmentInUsd,
        decimal? managementFeeInPercent,
        decimal? performanceFeeInPercent,
        decimal? volumeFeeInUsd,
        ICIdTraderAccount traderAccount)
    {
        // The list reference is kept, not copied.
        Rois = rois;
        AllTimeTwroiRate = allTimeTwroiRate;
        DepositCurrency = depositCurrency;
        StrategyProviderName = strategyProviderName;
        StrategyProviderId = strategyProviderId;
        MinInvestment = minInvestment;
        MinInvestmentInUsd = minInvestmentInUsd;
        ManagementFeeInPercent = managementFeeInPercent;
        PerformanceFeeInPercent = performanceFeeInPercent;
        // The volumeFeeInUsd argument is stored in VolumeFee, whose name drops the currency.
        VolumeFee = volumeFeeInUsd;
        CIdTraderAccount = traderAccount;
    }

    public IReadOnlyList<Roi> Rois { get; }
    public decimal AllTimeTwroiRate { get; }
    public string DepositCurrency { get; }
    public string StrategyProviderName { get; }
    public long StrategyProviderId { get; }
    public decimal? MinInvestment { get; }
    public decimal? MinInvestmentInUsd { get; }
    public decimal? ManagementFeeInPercent { get; }
    public decimal? PerformanceFeeInPercent { get; }
    public decimal? VolumeFee { get; }
    public ICIdTraderAccount CIdTraderAccount { get; }
}
