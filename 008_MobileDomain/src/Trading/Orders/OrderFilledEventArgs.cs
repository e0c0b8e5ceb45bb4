/*
 * Carries a filled order and whether the fill was only partial.
 */
namespace Mobile.Domain.Trading.Orders;

public class OrderFilledEventArgs(IOrder order, bool isPartial)
{
    public IOrder Order { get; } = order;

    public bool IsPartial { get; } = isPartial;
}
