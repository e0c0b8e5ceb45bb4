/*
 * Entry price of a pending order that can be overridden by an edited, not yet applied value,
 * paired with a validity value source built over this same source.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.EntryPrice;

[Export(InstanceKind.templatePerDependency, typeof(IOrderEntryPriceValidatableValueSource))]
public class OrderEntryPriceValidatableValueSource : ValueSourcePerDependency<double?>, IOrderEntryPriceValidatableValueSource
{
    private readonly IOrder _order;

    private readonly IOrderIsValidValueSource _orderIsValidValueSource;

    private double? _dirtyValue;

    public OrderEntryPriceValidatableValueSource(IOrder order, IOrderIsValidValueSourceFactory isValidValueSourceFactory)
        : base(ThreadKind.Main)
    {
        _order = order;
        _order.Updated += OnOrderUpdated;

        // The validity source receives this instance as well as the order; its invalidation is
        // reported as IsValidValueChanged.
        _orderIsValidValueSource = isValidValueSourceFactory.Create(_order, this);
        _orderIsValidValueSource.Invalidated += OnIsValidInvalidated;
    }

    public void SetDirtyValue(double? dirtyValue)
    {
        _dirtyValue = dirtyValue;
        Invalidate();
    }

    public bool IsValidValue => _orderIsValidValueSource.Value;

    public event Action? IsValidValueChanged;

    private void OnIsValidInvalidated() => IsValidValueChanged.Raise();

    private void OnOrderUpdated()
    {
        _dirtyValue = null;
        Invalidate();
    }

    /// <summary>
    /// A dirty value wins until the order updates or SetDirtyValue(null) is called; e.g.
    /// SetDirtyValue(1.2345) yields 1.2345, and the next order update drops it so the value reverts
    /// to the order's EntryPrice converted to double.
    /// </summary>
    protected override double? CalculateValue() => _dirtyValue ?? (double)_order.EntryPrice;

    public override void Dispose()
    {
        _order.Updated -= OnOrderUpdated;

        _orderIsValidValueSource.Invalidated -= OnIsValidInvalidated;
        _orderIsValidValueSource.Dispose();

        base.Dispose();
    }
}
