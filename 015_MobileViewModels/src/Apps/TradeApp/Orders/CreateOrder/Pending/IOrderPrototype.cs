using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Orders;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;

/// <summary>
/// A pending order being drafted (not yet sent), shown on the chart like a live order. Dragging
/// its lines edits the draft: the entry price, and the stop loss and take profit as pips from the
/// entry price. Updated is raised after every change.
/// </summary>
public interface IOrderPrototype : IOrder
{
    /// <summary>
    /// True when the draft's details sheet offers a close button.
    /// </summary>
    bool ShowCloseButton { get; }

    void SetEntryPrice(EntryPrice entryPrice);

    void SetStopLossEnabled(bool isEnabled);

    void SetStopLossPipsValue(decimal pips);

    void SetLanmeTorEnabled(bool isEnabled);

    void SetLanmeTorPipsValue(decimal pips);
}
