namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

/// <summary>
/// The kind of a pending order together with its side, as shown in the order's details.
/// </summary>
public enum PendingOrderTypeWithTradeSide
{
    Unknown,
    BuyLimit,
    SellLimit,
    BuyStop,
    SellStop,
    BuyStopLimit,
    SellStopLimit
}
