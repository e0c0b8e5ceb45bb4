/*
 * Blotter entry for commissions a follower paid, splitting management and performance fees from
 * the paid amount; transaction ids arrive together in one string.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Blotter.Events
{
    public interface ICopyPaidCommissionsBlotterItem : IBlotterItem
    {
        ICIdTraderAccount SubTraderAccount { get; }
        decimal CurrentBalance { get; }
        decimal ManagementFee { get; }
        decimal PerformanceFee { get; }
        decimal PaidAmount { get; }
        string TransactionIds { get; }
        string StrategyProviderName { get; }
        string Currency { get; }
        long StrategyProviderId { get; }
        long FollowerId { get; }
    }
}
