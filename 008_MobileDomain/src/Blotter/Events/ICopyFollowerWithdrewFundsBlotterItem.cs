/*
 * Blotter entry for a follower withdrawing funds from a copied strategy, reporting the withdrawn
 * amount beside total live invested funds, the strategy's ROI list and all-time rate, the
 * investment currency with digits, and environment type.
 */
using System.Collections.Generic;
using Mobile.Domain.Account;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Domain.Blotter.Events
{
    public interface ICopyFollowerWithdrewFundsBlotterItem : IBlotterItem
    {
        ICIdTraderAccount TraderAccount { get; }
        string StrategyProviderName { get; }
        IReadOnlyList<Roi> Rois { get; }
        string FollowerNickname { get; }
        decimal WithdrawnAmount { get; }
        decimal TotalLiveInvestedFunds { get; }
        long StrategyProviderId { get; }
        decimal AllTimeTwroiRate { get; }
        string InvestmentCurrency { get; }
        int DepositCurrencyDigits { get; }
        EnvironmentType FollowerEnvironmentType { get; }
    }
}
