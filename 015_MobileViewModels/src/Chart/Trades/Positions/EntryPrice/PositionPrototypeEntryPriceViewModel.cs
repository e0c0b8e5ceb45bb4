/*
 * Entry-price view model for a position prototype: it reuses all base behavior for price, side,
 * details and colors, but always reports TimeInUtc as null.
 */
using System;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;

public class PositionPrototypeEntryPriceViewModel : PositionEntryPriceViewModelBase
{
    public PositionPrototypeEntryPriceViewModel(IPosition position,
      IPanelContext panelContext,
      Func<IPosition, IPanelContext, IPositionDetailsViewModel> positionDetailsViewModelFactory)
      : base(position, panelContext, positionDetailsViewModelFactory)
    {
    }

    public override DateTime? TimeInUtc => null;
}
