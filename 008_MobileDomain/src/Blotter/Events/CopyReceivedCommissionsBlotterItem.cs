/*
 * Immutable blotter entry for commissions received from a copy strategy. The base gets
 * CopyReceivedCommissions, and each fee, balance and identity is stored read-only.
 */
namespace Mobile.Domain.Blotter.Events;

using Account;
using CId.Account;

public class CopyReceivedCommissionsBlotterItem : BlotterItemBase, ICopyReceivedCommissionsBlotterItem
{
    /// <summary>
    /// Compared with the paid-commissions item, this one takes a volumeFee and no follower id. The
    /// several decimal parameters are matched purely by position.
    /// </summary>
    public CopyReceivedCommissionsBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType, decimal receivedAmount, string transactionId,
        decimal currentBalance, string currency, string strategyProviderName, long strategyProviderId,
        decimal managementFee, decimal performanceFee, decimal volumeFee, ICIdTraderAccount subTraderAccount)
        : base(dynamicAndNotUniqueId, BlotterItemType.CopyReceivedCommissions, utcItemTime, analyticItemType)
    {
        // The amount argument keeps its name here as ReceivedAmount.
        ReceivedAmount = receivedAmount;
        StrategyProviderName = strategyProviderName;
        StrategyProviderId = strategyProviderId;
        PerformanceFee = performanceFee;
        ManagementFee = managementFee;
        TransactionId = transactionId;
        CurrentBalance = currentBalance;
        Currency = currency;
        SubTraderAccount = subTraderAccount;
        // VolumeFee appears only on the received side of the two commission items.
        VolumeFee = volumeFee;
    }

    public decimal ReceivedAmount { get; }

    public string TransactionId { get; }

    public string StrategyProviderName { get; }

    public long StrategyProviderId { get; }

    public decimal CurrentBalance { get; }

    public string Currency { get; }

    public decimal ManagementFee { get; }

    public decimal PerformanceFee { get; }

    public decimal VolumeFee { get; }

    public ICIdTraderAccount SubTraderAccount { get; }
}
