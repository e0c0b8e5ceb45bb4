/*
 * Formatted size text of a pending order, computed on the main thread. It delegates to an inner
 * formatted-size value source built from the order's symbol and submitted size; since that source
 * is made from those two values, each order update replaces it and invalidates this value.
 * Invalidations of the inner source are forwarded to this one.
 */
using Core.Tools.Threading;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.EntryPrice.Details;

public class FormattedOrderSizeValueSource : ValueSourcePerDependency<string>
{
    private readonly IFormattedSizeValueSourceFactory _formattedSizeValueSourceFactory;

    private readonly IOrder _order;

    private IValueSourcePerDependency<string> _innerValueSource;

    public FormattedOrderSizeValueSource(IOrder order, IFormattedSizeValueSourceFactory formattedSizeValueSourceFactory)
        : base(ThreadKind.Main)
    {
        _formattedSizeValueSourceFactory = formattedSizeValueSourceFactory;
        _order = order;
        _order.Updated += OnOrderUpdated;
        _innerValueSource = CreateInnerValueSourceAndSubscribe();
    }

    private void OnInnerValueSourceInvalidated() => Invalidate();

    /// <summary>
    /// The old inner source is unhooked and disposed before its replacement is created, so a stale
    /// source cannot invalidate this one.
    /// </summary>
    private void OnOrderUpdated()
    {
        UnsubscribeFromInnerValueSourceAndDispose();
        _innerValueSource = CreateInnerValueSourceAndSubscribe();
        Invalidate();
    }

    private IValueSourcePerDependency<string> CreateInnerValueSourceAndSubscribe()
    {
        var formattedOrderSizeValueSource = _formattedSizeValueSourceFactory.Create(_order.Symbol, _order.SubmittedSize);
        formattedOrderSizeValueSource.Invalidated += OnInnerValueSourceInvalidated;

        return formattedOrderSizeValueSource;
    }

    protected override string CalculateValue() => _innerValueSource.Value;

    private void UnsubscribeFromInnerValueSourceAndDispose()
    {
        _innerValueSource.Invalidated -= OnInnerValueSourceInvalidated;
        _innerValueSource.Dispose();
    }

    public override void Dispose()
    {
        _order.Updated -= OnOrderUpdated;
        // The order handler is removed first so an update cannot create a new inner source after
        // the current one is disposed.
        UnsubscribeFromInnerValueSourceAndDispose();

        base.Dispose();
    }
}
