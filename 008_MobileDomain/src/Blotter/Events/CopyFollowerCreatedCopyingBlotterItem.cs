/*
 * Immutable blotter entry for a follower creating a copying relationship. The primary-constructor
 * parameters are captured once into get-only properties, and the base receives the
 * CopyFollowerCreatedCopying type.
 */
namespace Mobile.Domain.Blotter.Events;

using Copy.Roi;
using Account;
using CId.Account;

/// <summary>
/// Has the same parameter list as CopyFollowerStartedCopyingBlotterItem. Only the item type given
/// to the base differs, so the two are told apart by ItemType or by their interface.
/// </summary>
public class CopyFollowerCreatedCopyingBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType,
        IReadOnlyList<Roi> rois, decimal allTimeTwroiRate, string investmentCurrency, int depositCurrencyDigits,
        string strategyProviderName, string investorNickname, decimal investmentAmount, decimal totalLiveInvestedFunds,
        long strategyProviderId, EnvironmentType followerEnvironmentType, ICIdTraderAccount traderAccount)
    : BlotterItemBase(dynamicAndNotUniqueId, BlotterItemType.CopyFollowerCreatedCopying, utcItemTime, analyticItemType),
        ICopyFollowerCreatedCopyingBlotterItem
{
    public ICIdTraderAccount TraderAccount { get; } = traderAccount;
    public int DepositCurrencyDigits { get; } = depositCurrencyDigits;
    public string StrategyProviderName { get; } = strategyProviderName;
    /// <summary>
    /// The Rois list reference is kept as given, not copied.
    /// </summary>
    public IReadOnlyList<Roi> Rois { get; } = rois;
    public decimal AllTimeTwroiRate { get; } = allTimeTwroiRate;
    public string InvestmentCurrency { get; } = investmentCurrency;
    /// <summary>
    /// The parameter investorNickname surfaces as FollowerNickname.
    /// </summary>
    public string FollowerNickname { get; } = investorNickname;
    public decimal InvestmentAmount { get; } = investmentAmount;
    public decimal TotalLiveInvestedFunds { get; } = totalLiveInvestedFunds;
    public long StrategyProviderId { get; } = strategyProviderId;
    public EnvironmentType FollowerEnvironmentType { get; } = followerEnvironmentType;
}
