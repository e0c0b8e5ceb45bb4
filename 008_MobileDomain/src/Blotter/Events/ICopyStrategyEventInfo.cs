/*
 * Shared payload for the strategy blotter entries. Apart from the ROI list, all-time rate and
 * provider id, every member is nullable, including the provider name, minimum investments, fee
 * percentages, volume fee and account, so readers must handle missing values.
 */
using System.Collections.Generic;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Domain.Blotter.Events
{
    public interface ICopyStrategyEventInfo
    {
        IReadOnlyList<Roi> Rois { get; }
        decimal AllTimeTwroiRate { get; }
        string? StrategyProviderName { get; }
        long StrategyProviderId { get; }
        string? DepositCurrency { get; }
        decimal? MinInvestment { get; }
        decimal? MinInvestmentInUsd { get; }
        decimal? ManagementFeeInPercent { get; }
        decimal? PerformanceFeeInPercent { get; }
        decimal? VolumeFee { get; }
        ICIdTraderAccount? CIdTraderAccount { get; }
    }
}
