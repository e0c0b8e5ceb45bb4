/*
 * Immutable blotter entry recording that a copy follower added funds to a strategy. The
 * constructor fixes the item type to CopyFollowerAddedFunds and copies every argument into a
 * get-only property. After construction, only the base id and time can change, through
 * BlotterItemBase.Update, which this class does not override.
 */
namespace Mobile.Domain.Blotter.Events;

using Copy.Roi;
using Account;
using CId.Account;

public class CopyFollowerAddedFundsBlotterItem : BlotterItemBase, ICopyFollowerAddedFundsBlotterItem
{
    /// <summary>
    /// investorNickname is exposed as FollowerNickname and additionalInvestment as
    /// AdditionalInvestedAmount. Arguments are matched by position, and several neighbouring
    /// parameters share the decimal or string type, so their order matters.
    /// </summary>
    public CopyFollowerAddedFundsBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType, IReadOnlyList<Roi> rois,
        decimal allTimeTwroiRate, string investmentCurrency, int depositCurrencyDigits, string strategyProviderName, string investorNickname,
        decimal additionalInvestment, decimal totalLiveInvestedFunds, long strategyProviderId, EnvironmentType followerEnvironmentType, ICIdTraderAccount traderAccount)
        : base(dynamicAndNotUniqueId, BlotterItemType.CopyFollowerAddedFunds, utcItemTime, analyticItemType)
    {
        // The list reference is stored, not copied, so Rois shares the caller's list.
        Rois = rois;
        AllTimeTwroiRate = allTimeTwroiRate;
        InvestmentCurrency = investmentCurrency;
        DepositCurrencyDigits = depositCurrencyDigits;
        StrategyProviderName = strategyProviderName;
        FollowerNickname = investorNickname;
        AdditionalInvestedAmount = additionalInvestment;
        TotalLiveInvestedFunds = totalLiveInvestedFunds;
        StrategyProviderId = strategyProviderId;
        FollowerEnvironmentType = followerEnvironmentType;
        TraderAccount = traderAccount;
    }

    public ICIdTraderAccount TraderAccount { get; }

    public string StrategyProviderName { get; }

    public int DepositCurrencyDigits { get; }

    public IReadOnlyList<Roi> Rois { get; }

    public decimal AllTimeTwroiRate { get; }

    public string InvestmentCurrency { get; }

    public string FollowerNickname { get; }

    public decimal AdditionalInvestedAmount { get; }

    public decimal TotalLiveInvestedFunds { get; }

    public long StrategyProviderId { get; }

    public EnvironmentType FollowerEnvironmentType { get; }
}
