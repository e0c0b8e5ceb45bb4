/*
 * Immutable blotter entry for a follower who stopped copying a strategy. Unlike the added-funds
 * and withdrawal items, it carries no investment currency, currency digits or amount. It holds
 * only totals, returns and identities, all set once in the constructor.
 */
namespace Mobile.Domain.Blotter.Events;

using Copy.Roi;
using Account;
using CId.Account;

public class CopyFollowerStoppedCopyingBlotterItem : BlotterItemBase, ICopyFollowerStoppedCopyingBlotterItem
{
    /// <summary>
    /// The base receives CopyFollowerStoppedCopying. Several decimal and string parameters sit next
    /// to each other, so callers must keep their order.
    /// </summary>
    public CopyFollowerStoppedCopyingBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType, IReadOnlyList<Roi> rois,
        decimal allTimeTwroiRate, string strategyProviderName, string investorNickname, decimal totalLiveInvestedFunds, long strategyProviderId, EnvironmentType followerEnvironmentType, ICIdTraderAccount traderAccount)
        : base(dynamicAndNotUniqueId, BlotterItemType.CopyFollowerStoppedCopying, utcItemTime, analyticItemType)
    {
        // The list reference is stored, not copied, so Rois shares the caller's list.
        Rois = rois;
        AllTimeTwroiRate = allTimeTwroiRate;
        StrategyProviderName = strategyProviderName;
        // investorNickname is exposed as FollowerNickname.
        FollowerNickname = investorNickname;
        TotalLiveInvestedFunds = totalLiveInvestedFunds;
        StrategyProviderId = strategyProviderId;
        FollowerEnvironmentType = followerEnvironmentType;
        TraderAccount = traderAccount;
    }

    public ICIdTraderAccount TraderAccount { get; }

    public string StrategyProviderName { get; }

    public IReadOnlyList<Roi> Rois { get; }

    public decimal AllTimeTwroiRate { get; }

    public string FollowerNickname { get; }

    public decimal TotalLiveInvestedFunds { get; }

    public long StrategyProviderId { get; }

    public EnvironmentType FollowerEnvironmentType { get; }
}
