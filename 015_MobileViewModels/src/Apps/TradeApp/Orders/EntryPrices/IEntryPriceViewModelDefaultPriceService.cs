using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

/// <summary>
/// The price an entry price editor starts from when the user has not set one.
/// </summary>
public interface IEntryPriceViewModelDefaultPriceService
{
    decimal? GetDefaultPrice(ISymbol symbol, TradeSide tradeSide);
}
