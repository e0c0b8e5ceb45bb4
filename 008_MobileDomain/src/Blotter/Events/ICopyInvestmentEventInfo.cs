/*
 * Shared payload for the copy-following blotter entries. DepositCurrency and DepositCurrencyDigits
 * are nullable and may be missing, while Amount, AllTimeTwroiRate and FollowerId are non-nullable
 * values.
 */
using System.Collections.Generic;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Domain.Blotter.Events
{
    public interface ICopyInvestmentEventInfo
    {
        ICIdTraderAccount SubTraderAccount { get; }
        string StrategyProviderName { get; }
        IReadOnlyList<Roi> Rois { get; }
        string? DepositCurrency { get; }
        int? DepositCurrencyDigits { get; }
        decimal AllTimeTwroiRate { get; }
        decimal Amount { get; }
        long FollowerId { get; }
    }
}
