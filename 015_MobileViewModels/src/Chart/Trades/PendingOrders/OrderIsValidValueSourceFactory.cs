/*
 * Container-exported factory that builds a new order validity source for the given order and entry
 * price source on every call.
 */
using Core.Container;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

[Export(InstanceKind.Default, typeof(IOrderIsValidValueSourceFactory))]
public class OrderIsValidValueSourceFactory : IOrderIsValidValueSourceFactory
{
    public IOrderIsValidValueSource Create(IOrder order, IEntryPriceValidatableValueSource entryPriceValidatableValueSource) =>
        new OrderIsValidValueSource(order, entryPriceValidatableValueSource);
}
