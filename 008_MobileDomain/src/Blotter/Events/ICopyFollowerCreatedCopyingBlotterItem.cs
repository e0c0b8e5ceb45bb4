/*
 * Blotter entry for a follower creating a copy investment. It carries the invested amount and
 * total live invested funds, the strategy provider's name, id, ROI list and all-time rate, the
 * investment currency with its digit count, and the follower's environment type.
 */
using System.Collections.Generic;
using Mobile.Domain.Account;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Domain.Blotter.Events
{
    public interface ICopyFollowerCreatedCopyingBlotterItem : IBlotterItem
    {
        ICIdTraderAccount TraderAccount { get; }
        string InvestmentCurrency { get; }
        int DepositCurrencyDigits { get; }
        string StrategyProviderName { get; }
        IReadOnlyList<Roi> Rois { get; }
        string FollowerNickname { get; }
        decimal InvestmentAmount { get; }
        decimal TotalLiveInvestedFunds { get; }
        long StrategyProviderId { get; }
        decimal AllTimeTwroiRate { get; }
        EnvironmentType FollowerEnvironmentType { get; }
    }
}
