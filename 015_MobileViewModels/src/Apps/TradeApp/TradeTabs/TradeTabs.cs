namespace Mobile.ViewModels.Apps.TradeApp.TradeTabs;

/// <summary>
/// Underlying integer values follow member order, so inserting a member shifts the numbers of all
/// later ones.
/// </summary>
public enum TradeTabs
{
    Chart,
    Watchlists,
    Positions,
    Orders,
    PriceAlerts,
    History,
    Transactions,
    Bonuses,
    /// <summary>
    /// The tab that shows what a trade produced: the positions.
    /// </summary>
    Trade = Positions
}
