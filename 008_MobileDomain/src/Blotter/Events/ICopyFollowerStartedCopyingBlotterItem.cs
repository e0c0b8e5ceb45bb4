/*
 * Blotter entry for a follower starting to copy a strategy; it has the same members as the
 * created-copying entry: invested amount, total live funds, provider name and id, ROI list,
 * all-time rate, currency with digits, and environment type.
 */
using System.Collections.Generic;
using Mobile.Domain.Account;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Domain.Blotter.Events
{
    public interface ICopyFollowerStartedCopyingBlotterItem : IBlotterItem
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
