/*
 * Creates a per-dependency string value source that holds the formatted size of one pending order.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.EntryPrice.Details;

public interface IFormattedOrderSizeValueSourceFactory
{
    IValueSourcePerDependency<string> Create(IOrder order);
}
