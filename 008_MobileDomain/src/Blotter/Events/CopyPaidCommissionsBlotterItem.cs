/*
 * Immutable blotter entry for commissions paid to a strategy provider. The base gets
 * CopyPaidCommissions, and each fee, balance and identity is stored read-only.
 */
namespace Mobile.Domain.Blotter.Events;

using Account;
using CId.Account;

public class CopyPaidCommissionsBlotterItem : BlotterItemBase, ICopyPaidCommissionsBlotterItem
{
    /// <summary>
    /// Compared with the received-commissions item, this one takes a followerId and no volumeFee.
    /// The assignments below run in a different order from the parameters, but each value still
    /// reaches its matching property.
    /// </summary>
    public CopyPaidCommissionsBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType, decimal receivedAmount, string transactionId,
        decimal currentBalance, string currency, string strategyProviderName, long strategyProviderId,
        decimal managementFee, decimal performanceFee, long followerId, ICIdTraderAccount subAccountTraderAccount)
        : base(dynamicAndNotUniqueId, BlotterItemType.CopyPaidCommissions, utcItemTime, analyticItemType)
    {
        // The argument receivedAmount is exposed as PaidAmount.
        PaidAmount = receivedAmount;
        StrategyProviderName = strategyProviderName;
        StrategyProviderId = strategyProviderId;
        PerformanceFee = performanceFee;
        FollowerId = followerId;
        ManagementFee = managementFee;
        // The single transactionId string is stored under TransactionIds.
        TransactionIds = transactionId;
        CurrentBalance = currentBalance;
        Currency = currency;
        SubTraderAccount = subAccountTraderAccount;
    }

    public decimal PaidAmount { get; }

    public string TransactionIds { get; }

    public string StrategyProviderName { get; }

    public long StrategyProviderId { get; }

    public decimal CurrentBalance { get; }

    public string Currency { get; }

    public decimal ManagementFee { get; }

    public decimal PerformanceFee { get; }

    public long FollowerId { get; }

    public ICIdTraderAccount SubTraderAccount { get; }
}
