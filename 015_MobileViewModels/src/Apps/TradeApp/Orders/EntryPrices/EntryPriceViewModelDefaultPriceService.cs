using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

/// <summary>
/// Starts from the price a market order of the same side would get now, as the create-order
/// screen's entry price does; null while the symbol has no quote.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IEntryPriceViewModelDefaultPriceService))]
public sealed class EntryPriceViewModelDefaultPriceService : IEntryPriceViewModelDefaultPriceService
{
    public decimal? GetDefaultPrice(ISymbol symbol, TradeSide tradeSide) => symbol?.GetMarketOrderEntryPrice(tradeSide);
}
