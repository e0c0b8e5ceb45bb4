/*
 * Blotter entry for commissions a provider received, adding a volume fee to management and
 * performance fees; it holds one transaction id string.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Blotter.Events
{
    public interface ICopyReceivedCommissionsBlotterItem : IBlotterItem
    {
        ICIdTraderAccount SubTraderAccount { get; }
        decimal CurrentBalance { get; }
        decimal ManagementFee { get; }
        decimal PerformanceFee { get; }
        decimal VolumeFee { get; }
        decimal ReceivedAmount { get; }
        string TransactionId { get; }
        string StrategyProviderName { get; }
        long StrategyProviderId { get; }
        string Currency { get; }
    }
}
