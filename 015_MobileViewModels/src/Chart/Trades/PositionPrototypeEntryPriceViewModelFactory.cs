/*
 * Container singleton that creates entry-price view models for position prototypes. It works like
 * the open-position factory, but its delegate builds prototype details view models, and the result
 * is returned as the IPositionEntryPriceViewModel interface.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Context;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;
using System;

namespace Mobile.ViewModels.Chart.Trades
{
	[Export(Is.Singleton, typeof (IPositionPrototypeEntryPriceViewModelFactory))]
	public class PositionPrototypeEntryPriceViewModelFactory : IPositionPrototypeEntryPriceViewModelFactory
	{
		private readonly Func<IPosition, IPanelContext, IPositionPrototypeDetailsViewModel> _positionDetailsViewModelFactory;

		public PositionPrototypeEntryPriceViewModelFactory(
			Func<IPosition, IPanelContext, IPositionPrototypeDetailsViewModel> positionDetailsViewModelFactory)
		{
			_positionDetailsViewModelFactory = positionDetailsViewModelFactory;
		}

		/// <summary>
		/// Each call returns a new PositionPrototypeEntryPriceViewModel.
		/// </summary>
		public IPositionEntryPriceViewModel Create(IPosition position, IPanelContext panelContext,
		                                           IEntryPriceValidatableValueSource entryPriceValidatableValueSource)
		{
			return new PositionPrototypeEntryPriceViewModel(position, panelContext, _positionDetailsViewModelFactory);
		}
	}
}
