/*
 * Container singleton that creates an entry-price view model for an open position. Each one it
 * creates gets the same delegate for building its details view model.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Context;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;
using System;

namespace Mobile.ViewModels.Chart.Trades
{
	[Export(Is.Singleton, typeof (IPositionEntryPriceViewModelFactory))]
	public class PositionEntryPriceViewModelFactory : IPositionEntryPriceViewModelFactory
	{
		private readonly Func<IPosition, IPanelContext, IPositionDetailsViewModel> _positionDetailsViewModelFactory;

		public PositionEntryPriceViewModelFactory(
			Func<IPosition, IPanelContext, IPositionDetailsViewModel> positionDetailsViewModelFactory)
		{
			_positionDetailsViewModelFactory = positionDetailsViewModelFactory;
		}

		/// <summary>
		/// Returns a new PositionEntryPriceViewModel on each call, built from the position, the
		/// panel context and the shared details delegate.
		/// </summary>
		public IPositionEntryPriceViewModel Create(IPosition position, IPanelContext panelContext,
		                                           IEntryPriceValidatableValueSource entryPriceValidatableValueSource)
		{
			return new PositionEntryPriceViewModel(position, panelContext, _positionDetailsViewModelFactory);
		}
	}
}
