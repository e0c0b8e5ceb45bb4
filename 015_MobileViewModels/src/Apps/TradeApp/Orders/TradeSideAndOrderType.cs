using Mobile.Domain.Trade;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Apps.TradeApp.Orders;

/// <summary>
/// The side and the type of an order together, for a view that shows one icon for both.
/// </summary>
public readonly record struct TradeSideAndOrderType(TradeSide TradeSide, OrderType OrderType);
