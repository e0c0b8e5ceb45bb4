/*
 * Exported factory that wraps an order in a FormattedOrderSizeValueSource, handing on the
 * formatted-size factory that source uses to build its inner value.
 */
using Core.Container;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.EntryPrice.Details;

[Export(InstanceKind.release, typeof(IFormattedOrderSizeValueSourceFactory))]
public class FormattedOrderSizeValueSourceFactory : IFormattedOrderSizeValueSourceFactory
{
    private readonly IFormattedSizeValueSourceFactory _formattedSizeValueSourceFactory;

    public FormattedOrderSizeValueSourceFactory(IFormattedSizeValueSourceFactory formattedSizeValueSourceFactory)
    {
        _formattedSizeValueSourceFactory = formattedSizeValueSourceFactory;
    }

    /// <summary>
    /// Each call returns a new source subscribed to the order's updates; disposing it unhooks it
    /// from the order.
    /// </summary>
    public IValueSourcePerDependency<string> Create(IOrder order) => new FormattedOrderSizeValueSource(order, _formattedSizeValueSourceFactory);
}
