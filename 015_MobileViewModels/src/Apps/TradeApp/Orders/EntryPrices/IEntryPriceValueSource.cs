using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

/// <summary>
/// The price a new order would enter at: the current quote of its side for a market order, the
/// entered price for a pending one. Null while no price is known.
/// </summary>
public interface IEntryPriceValueSource : IValueSource<decimal?>
{
}
