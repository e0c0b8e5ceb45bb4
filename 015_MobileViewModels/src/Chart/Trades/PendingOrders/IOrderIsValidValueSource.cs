/*
 * Marker interface for a per-dependency boolean value source that tells whether an order is valid;
 * it adds no members of its own.
 */
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Legacy;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using Mobile.ViewModels.Validation;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

public interface IOrderIsValidValueSource : IValueSourcePerDependency<bool>
{
}
