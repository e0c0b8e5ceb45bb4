/*
 * Creates the validity source for one order, given the order and the validatable source of its
 * entry price.
 */
using Core.Container;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

public interface IOrderIsValidValueSourceFactory
{
    IOrderIsValidValueSource Create(IOrder order, IEntryPriceValidatableValueSource entryPriceValidatableValueSource);
}
