/*
 * Container singleton that builds an entry-price view model for an order prototype. Unlike the
 * factory for existing orders, it passes only the details view model delegate, with no command
 * factory or trading command service.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using System;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Chart.Trades.PendingOrders;

namespace Mobile.ViewModels.Chart.Trades
{
	[Export(Is.Singleton, typeof (IOrderPrototypeEntryPriceViewModelFactory))]
	public class OrderPrototypeEntryPriceViewModelFactory : IOrderPrototypeEntryPriceViewModelFactory
	{
		private readonly Func<IOrder, IPanelContext, IPendingOrderDetailsViewModel> _pendingOrderDetailsViewModelFactory;

		public OrderPrototypeEntryPriceViewModelFactory(
			Func<IOrder, IPanelContext, IPendingOrderDetailsViewModel> pendingOrderDetailsViewModelFactory)
		{
			_pendingOrderDetailsViewModelFactory = pendingOrderDetailsViewModelFactory;
		}

		/// <summary>
		/// Each call creates a new OrderPrototypeEntryPriceViewModel from the order, panel context,
		/// value source and shared delegate.
		/// </summary>
		public IPendingOrderEntryPriceViewModel Create(IOrder order, IPanelContext panelContext,
		                                           IEntryPriceValidatableValueSource entryPriceValidatableValueSource)
		{
			return new OrderPrototypeEntryPriceViewModel(order, panelContext, entryPriceValidatableValueSource,
			                                             _pendingOrderDetailsViewModelFactory);
		}
	}
}
