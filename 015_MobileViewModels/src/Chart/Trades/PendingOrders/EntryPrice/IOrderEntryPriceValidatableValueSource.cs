/*
 * Extends the entry price validatable source for orders: a dirty value can be set, and whether
 * that value is valid is exposed with a change event.
 */
using Mobile.ViewModels.Chart.Trades;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.Trading.Orders;
using System;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.EntryPrice;

public interface IOrderEntryPriceValidatableValueSource : IEntryPriceValidatableValueSource
{
    void SetDirtyValue(double? dirtyValue);
    bool IsValidValue { get; }
    event Action? IsValidValueChanged;
}
