namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

/// <summary>
/// The tabs of the new order page. Market, the first, is the default.
/// </summary>
public enum CreateOrderTabKind
{
    Market,
    Limit,
    Stop,
    StopLimit,
    /// <summary>
    /// Deep links name the tabs by order type; these share the values of the tabs above.
    /// </summary>
    MarketOrder = Market,
    LimitOrder = Limit,
    StopOrder = Stop
}
