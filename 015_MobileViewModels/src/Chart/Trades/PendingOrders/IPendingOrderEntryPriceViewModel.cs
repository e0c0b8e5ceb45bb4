/*
 * Declares the contract for a pending order's entry price line. It exposes the price, side,
 * details, panel context, colors, validity and order color, and it receives touch and scroll
 * input.
 */
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

public interface IPendingOrderEntryPriceViewModel : IViewModel, IDisposable
{
    double Price { get; }
    TradeSide TradeSide { get; }
    IPendingOrderDetailsViewModel PendingOrderDetails { get; }
    IPanelContext PanelContext { get; }
    IChartColorsForUIThreadViewModel ColorsViewModel { get; }
    bool IsValidOrder { get; }
    ProtectionColor OrderColor { get; }
    void TouchDown();
    /// <summary>
    /// Unlike the nullable prices in the protection contracts, this scroll takes a price that is
    /// never null.
    /// </summary>
    void Scroll(double price);
    void CancelScroll();
    void TouchUp();
}
