/*
 * Lists why a pending order ended, numbered 0 to 2; Cancelled is 0, so an unset value reads as
 * Cancelled.
 */
namespace Mobile.Domain.Trading.Orders
{
    public enum PendingOrderCancellationReason
    {
        Cancelled = 0,
        Expired,
        Rejected
    }
}
