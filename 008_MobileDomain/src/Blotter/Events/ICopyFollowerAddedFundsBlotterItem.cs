/*
 * Blotter entry for a follower adding funds to a copied strategy. It reports the added amount next
 * to the follower's total live invested funds, the strategy's ROI list and all-time rate, the
 * investment currency with its digit count, and the follower's environment type.
 */
using System.Collections.Generic;
using Mobile.Domain.Account;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Domain.Blotter.Events
{
    public interface ICopyFollowerAddedFundsBlotterItem : IBlotterItem
    {
        ICIdTraderAccount TraderAccount { get; }
        string StrategyProviderName { get; }
        int DepositCurrencyDigits { get; }
        IReadOnlyList<Roi> Rois { get; }
        string FollowerNickname { get; }
        decimal AdditionalInvestedAmount { get; }
        decimal TotalLiveInvestedFunds { get; }
        long StrategyProviderId { get; }
        decimal AllTimeTwroiRate { get; }
        string InvestmentCurrency { get; }
        EnvironmentType FollowerEnvironmentType { get; }
    }
}
