/*
 * Chart trade view model for a prototype based on an existing position, created once per container
 * scope. It builds its stop-loss and lanmeTor protections from the prototype. It passes them,
 * along with the entry-price and protection view model factories, to ChartTradeViewModelBase. This
 * subclass itself only turns long tap into a no-op and keeps the item always selected.
 */
using Core.Container;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using Mobile.ViewModels.Chart.Trades.Positions.Protection;
using Mobile.ViewModels.Services.Navigation;
using System;
using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.Chart.Trades.Positions
{
	[Export(Is.InstancePerScope, typeof (IChartExistingPositionPrototypeViewModel))]
	public class ChartExistingPositionPrototypeViewModel :
		ChartTradeViewModelBase<IPositionEntryPriceViewModel, IPosition, Domain.Protection.IPositionProtection>,
		IChartExistingPositionPrototypeViewModel
	{
		public ChartExistingPositionPrototypeViewModel(INavigationService navigationService,
		                                               IExistingPositionPrototype positionPrototype, IPanelContext panelContext,
		                                               Func<IPositionPrototype, IPositionPrototypeStopLoss> stopLossFactory,
		                                               Func<IPositionPrototype, IPositionPrototypeLanmeTor> lanmeTorFactory,
		                                               IPositionEntryPriceViewModelFactory positionEntryPriceViewModelFactory,
		                                               IChartPositionProtectionViewModelFactory chartPositionProtectionViewModelFactory,
		                                               Func<IPosition, IPositionEntryPriceValidatableValueSource> positionEntryPriceValueSourceFactory)
			: base(navigationService, positionPrototype, panelContext, positionEntryPriceViewModelFactory,
			       stopLossFactory(positionPrototype), lanmeTorFactory(positionPrototype),
			       chartPositionProtectionViewModelFactory, positionEntryPriceValueSourceFactory)
		{
		}

		/// <summary>
		/// A long tap has no effect on this item.
		/// </summary>
		public override void HandleLongTap()
		{
		}

		/// <summary>
		/// The prototype counts as selected at all times, whatever the chart selection is.
		/// </summary>
		protected override bool CalculateIsSelected()
		{
			return true;
		}
	}
}
