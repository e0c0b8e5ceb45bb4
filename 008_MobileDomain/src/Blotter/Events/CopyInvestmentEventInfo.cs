/*
 * Read-only bundle of copy-investment details that the CopyFollowing blotter items expose through
 * their EventInfo property. It holds the provider name, return figures, deposit currency, amount,
 * follower id and sub-account, all set once in the constructor.
 */
using System.Diagnostics;

namespace Mobile.Domain.Blotter.Events;

using Copy.Roi;
using Account;
using CId.Account;

/// <summary>
/// User-friendly alternative for <see cref="Api.Contract.Proto.CopyTraderCopyingItemDetails"/>
/// And additional to <see cref="Api.Contract.Proto.CopyTraderCopyingItemDetails"/> info
/// </summary>
[DebuggerDisplay("providerName:{StrategyProviderName}")]
public class CopyInvestmentEventInfo : ICopyInvestmentEventInfo
{
    public CopyInvestmentEventInfo(
        string strategyProviderName,
        IReadOnlyList<Roi> rois,
        decimal allTimeTwroiRate,
        string depositCurrency,
        int? depositCurrencyDigits,
        decimal amount,
        long followerId,
        ICIdTraderAccount subTraderAccount)
    {
        SubTraderAccount = subTraderAccount;
        StrategyProviderName = strategyProviderName;
        // The Rois list reference is kept as given, not copied.
        Rois = rois;
        AllTimeTwroiRate = allTimeTwroiRate;
        DepositCurrency = depositCurrency;
        // DepositCurrencyDigits is nullable here, unlike the int digits on the CopyFollower items,
        // so code that formats Amount must handle a missing value.
        DepositCurrencyDigits = depositCurrencyDigits;
        Amount = amount;
        FollowerId = followerId;
    }

    public ICIdTraderAccount SubTraderAccount { get; }

    public string StrategyProviderName { get; }

    public IReadOnlyList<Roi> Rois { get; }

    public decimal AllTimeTwroiRate { get; }

    public string DepositCurrency { get; }

    public int? DepositCurrencyDigits { get; }

    public decimal Amount { get; }

    public long FollowerId { get; }
}
