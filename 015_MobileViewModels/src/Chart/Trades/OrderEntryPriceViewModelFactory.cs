/*
 * Container singleton that builds an entry-price view model for an existing pending order. Every
 * instance it builds gets the same details view model delegate, order command factory and trading
 * command service that the factory received at construction.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using Mobile.ViewModels.Orders.Factories;
using System;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Chart.Trades.PendingOrders;

namespace Mobile.ViewModels.Chart.Trades
{
	[Export(Is.Singleton, typeof (IOrderEntryPriceViewModelFactory))]
	public class OrderEntryPriceViewModelFactory : IOrderEntryPriceViewModelFactory
	{
		private readonly IOrderCommandFactory _orderCommandFactory;
		/// <summary>
		/// Called with the order and panel context to build the details view model of each created
		/// entry-price view model.
		/// </summary>
		private readonly Func<IOrder, IPanelContext, IPendingOrderDetailsViewModel> _pendingOrderDetailsViewModelFactory;
		private readonly ITradingCommandService _tradingCommandService;

		public OrderEntryPriceViewModelFactory(Func<IOrder, IPanelContext, IPendingOrderDetailsViewModel> pendingOrderDetailsViewModelFactory,
		                                       IOrderCommandFactory orderCommandFactory, ITradingCommandService tradingCommandService)
		{
			_pendingOrderDetailsViewModelFactory = pendingOrderDetailsViewModelFactory;
			_orderCommandFactory = orderCommandFactory;
			_tradingCommandService = tradingCommandService;
		}

		/// <summary>
		/// Returns a new PendingOrderEntryPriceViewModel on each call and caches nothing.
		/// </summary>
		public IPendingOrderEntryPriceViewModel Create(IOrder order, IPanelContext panelContext,
		                                           IEntryPriceValidatableValueSource entryPriceValidatableValueSource)
		{
			return new PendingOrderEntryPriceViewModel(order, panelContext, entryPriceValidatableValueSource,
			                                           _pendingOrderDetailsViewModelFactory, _orderCommandFactory,
			                                           _tradingCommandService);
		}
	}
}
