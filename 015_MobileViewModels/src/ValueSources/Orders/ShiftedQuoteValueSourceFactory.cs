/*
 * Single application-wide factory that pairs a symbol and price side with the shared shifted
 * quotes provider; each Create call returns a new source subscribed to the symbol's quote changes,
 * which the caller must dispose.
 */
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Orders;

[Export(InstanceKind.SingleInstancePerApplication, new[] { typeof(IShiftedQuoteValueSourceFactory) })]
public class ShiftedQuoteValueSourceFactory : IShiftedQuoteValueSourceFactory
{
    private readonly IShiftedQuotesProvider _shiftedQuotesProvider;

    public ShiftedQuoteValueSourceFactory(IShiftedQuotesProvider shiftedQuotesProvider)
    {
        _shiftedQuotesProvider = shiftedQuotesProvider;
    }

    public IValueSourcePerDependency<Quote?> Create(ISymbol symbol, SpotPriceType spotPriceType)
    {
        return new ShiftedQuoteValueSource(symbol, spotPriceType, _shiftedQuotesProvider);
    }
}
