/*
 * Declares the contract for the prototype of an existing position on the chart, which exposes only
 * a long-tap handler.
 */
using Core.Container;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using Mobile.ViewModels.Chart.Trades.Positions.Protection;
using Mobile.ViewModels.Services.Navigation;
using Mobile.Domain.Trading.Positions;
using System;

namespace Mobile.ViewModels.Chart.Trades.Positions
{
	public interface IChartExistingPositionPrototypeViewModel
	{
		void HandleLongTap();
	}
}
