/*
 * Has the same shape as the placed-order entry-price factory but is a separate interface, so order
 * prototypes resolve to their own factory.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using System;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Chart.Trades.PendingOrders;

namespace Mobile.ViewModels.Chart.Trades
{
	public interface IOrderPrototypeEntryPriceViewModelFactory : IEntryPriceViewModelFactory<IPendingOrderEntryPriceViewModel, IOrder>
	{
		IPendingOrderEntryPriceViewModel Create(IOrder order, IPanelContext panelContext, IEntryPriceValidatableValueSource entryPriceValidatableValueSource);
	}
}
