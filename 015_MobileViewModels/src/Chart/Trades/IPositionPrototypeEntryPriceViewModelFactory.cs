/*
 * Has the same shape as the position entry-price factory but is a separate interface, so position
 * prototypes resolve to their own factory.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;
using Mobile.ViewModels.Chart.Context;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using System;

namespace Mobile.ViewModels.Chart.Trades
{
	public interface IPositionPrototypeEntryPriceViewModelFactory : IEntryPriceViewModelFactory<IPositionEntryPriceViewModel, IPosition>
	{
		IPositionEntryPriceViewModel Create(IPosition position, IPanelContext panelContext, IEntryPriceValidatableValueSource entryPriceValidatableValueSource);
	}
}
