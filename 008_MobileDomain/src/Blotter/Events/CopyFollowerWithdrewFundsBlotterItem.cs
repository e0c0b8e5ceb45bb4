/*
 * Immutable blotter entry recording that a copy follower withdrew funds from a strategy. The
 * constructor fixes the item type to CopyFollowerWithdrewFunds and stores every argument in a
 * get-only property. Only the base id and time can change later, through BlotterItemBase.Update,
 * which this class does not override.
 */
namespace Mobile.Domain.Blotter.Events;

using Copy.Roi;
using Account;
using CId.Account;

public class CopyFollowerWithdrewFundsBlotterItem : BlotterItemBase, ICopyFollowerWithdrewFundsBlotterItem
{
    /// <summary>
    /// Same parameter layout as the added-funds item, with withdrawalAmount in place of
    /// additionalInvestment. The decimals and strings are matched purely by position.
    /// </summary>
    public CopyFollowerWithdrewFundsBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType, IReadOnlyList<Roi> rois,
        decimal allTimeTwroiRate, string investmentCurrency, int depositCurrencyDigits, string strategyProviderName, string investorNickname,
        decimal withdrawalAmount, decimal totalLiveInvestedFunds, long strategyProviderId, EnvironmentType followerEnvironmentType, ICIdTraderAccount traderAccount)
        : base(dynamicAndNotUniqueId, BlotterItemType.CopyFollowerWithdrewFunds, utcItemTime, analyticItemType)
    {
        // The list reference is stored, not copied, so Rois shares the caller's list.
        Rois = rois;
        AllTimeTwroiRate = allTimeTwroiRate;
        InvestmentCurrency = investmentCurrency;
        DepositCurrencyDigits = depositCurrencyDigits;
        StrategyProviderName = strategyProviderName;
        // investorNickname is exposed as FollowerNickname.
        FollowerNickname = investorNickname;
        // withdrawalAmount is exposed as WithdrawnAmount.
        WithdrawnAmount = withdrawalAmount;
        TotalLiveInvestedFunds = totalLiveInvestedFunds;
        StrategyProviderId = strategyProviderId;
        FollowerEnvironmentType = followerEnvironmentType;
        TraderAccount = traderAccount;
    }

    public ICIdTraderAccount TraderAccount { get; }

    public string StrategyProviderName { get; }

    public IReadOnlyList<Roi> Rois { get; }

    public decimal AllTimeTwroiRate { get; }

    public string InvestmentCurrency { get; }

    public int DepositCurrencyDigits { get; }

    public string FollowerNickname { get; }

    public decimal WithdrawnAmount { get; }
    public decimal TotalLiveInvestedFunds { get; }

    public long StrategyProviderId { get; }

    public EnvironmentType FollowerEnvironmentType { get; }
}
