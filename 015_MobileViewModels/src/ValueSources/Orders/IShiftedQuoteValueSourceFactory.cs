/*
 * Creates a nullable quote value source for a symbol and a spot price type.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Orders;

public interface IShiftedQuoteValueSourceFactory
{
    IValueSourcePerDependency<Quote?> Create(ISymbol symbol, SpotPriceType spotPriceType);
}
