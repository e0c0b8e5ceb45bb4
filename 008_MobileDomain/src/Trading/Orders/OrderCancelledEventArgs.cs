/*
 * Carries the cancelled order together with the reason its pending order was cancelled.
 */
namespace Mobile.Domain.Trading.Orders;

public class OrderCancelledEventArgs(IOrder order, PendingOrderCancellationReason pendingOrderCancellationReason)
{
    public IOrder Order { get; } = order;

    public PendingOrderCancellationReason PendingOrderCancellationReason { get; } = pendingOrderCancellationReason;
}
