/*
 * Holds five per-symbol dictionaries, keyed by symbol name, that the lot persistence service reads
 * and writes. Values are stored as volumes and turned into quantities only when read.
 */
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;

public class NewOrdersVolumePersistenceServiceMemento : IRootMemento
{
    public Dictionary<string, decimal> AutochartistDefaultVolumesPerSymbol { get; set; } = new();
    public Dictionary<string, decimal> TradingCentralDefaultVolumesPerSymbol { get; set; } = new();
    public Dictionary<string, decimal> QuickTradePanelDefaultVolumesPerSymbol { get; set; } = new();
    public Dictionary<string, decimal> CreateOrderDefaultVolumesPerSymbol { get; set; } = new();
    public Dictionary<string, decimal> TwoSizesDefaultVolumesPerSymbol { get; set; } = new();
}
