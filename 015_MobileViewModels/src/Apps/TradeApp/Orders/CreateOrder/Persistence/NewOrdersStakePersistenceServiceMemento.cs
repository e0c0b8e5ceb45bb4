/*
 * Holds five per-symbol stake dictionaries keyed by symbol name, one for each group except None.
 * Each starts empty, and its setter lets the whole dictionary be replaced.
 */
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;

public class NewOrdersStakePersistenceServiceMemento : IRootMemento
{
    public Dictionary<string, decimal> AutochartistDefaultStakesPerSymbol { get; set; } = new();
    public Dictionary<string, decimal> TradingCentralDefaultStakesPerSymbol { get; set; } = new();
    public Dictionary<string, decimal> QuickTradePanelDefaultStakesPerSymbol { get; set; } = new();
    public Dictionary<string, decimal> CreateOrderDefaultStakesPerSymbol { get; set; } = new();
    public Dictionary<string, decimal> TwoSizesDefaultStakesPerSymbol { get; set; } = new();
}
