/*
 * Carries an updated order together with the kind of update applied to it.
 */
namespace Mobile.Domain.Trading.Orders;

public class OrderUpdatedEventArgs(IOrder order, OrderUpdateType orderUpdateType)
{
    public IOrder Order { get; } = order;

    public OrderUpdateType OrderUpdateType { get; } = orderUpdateType;
}
