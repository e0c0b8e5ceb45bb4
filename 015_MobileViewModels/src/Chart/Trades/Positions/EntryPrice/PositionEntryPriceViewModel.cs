/*
 * Entry-price view model for an open position that adds the position's OpenTime as TimeInUtc. The
 * time field is refreshed together with price and trade side whenever the position raises Updated.
 */
using System;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;

public class PositionEntryPriceViewModel : PositionEntryPriceViewModelBase
{
    private readonly ICalculatedField<DateTime> _time;

    public PositionEntryPriceViewModel(IPosition position,
      IPanelContext panelContext,
      Func<IPosition, IPanelContext, IPositionDetailsViewModel> positionDetailsViewModelFactory)
      : base(position, panelContext, positionDetailsViewModelFactory)
    {
        _time = CalculatedFields.CreateCalculatedField(this, nameof(TimeInUtc), GetTime);
    }

    public override DateTime? TimeInUtc => _time.Value;

    private DateTime GetTime()
    {
        return Position.OpenTime;
    }

    protected override void OnPositionUpdated(IPosition position)
    {
        // The base refresh runs first, so price and trade side are updated before the time.
        base.OnPositionUpdated(position);

        _time.Refresh();
    }
}
