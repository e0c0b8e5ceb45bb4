using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;

/// <summary>
/// A position that does not exist on the server (yet), drawn on the chart like a live one: the
/// position a market order ticket would open, or a copy of an existing position being edited.
/// Dragging its protection lines edits the prototype (stop loss and take profit as pips from the
/// entry price); Updated is raised after every change.
/// </summary>
public interface IPositionPrototype : IPosition
{
    void SetStopLossEnabled(bool isEnabled);

    void SetStopLossPipsValue(decimal pips);

    void SetLanmeTorEnabled(bool isEnabled);

    void SetLanmeTorPipsValue(decimal pips);
}
