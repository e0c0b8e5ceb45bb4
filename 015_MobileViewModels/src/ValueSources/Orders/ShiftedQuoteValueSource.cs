/*
 * Exposes the current shifted spot quote of one symbol for one price side, read from the shifted
 * quotes provider on demand. It listens to the symbol's quote changes and invalidates only when
 * the changed flags include its own quote type.
 */
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Orders;

public class ShiftedQuoteValueSource : ValueSource<Quote?>, IValueSourcePerDependency<Quote?>
{
    private readonly QuoteType _quoteType;
    private readonly IShiftedQuotesProvider _shiftedQuotesProvider;
    private readonly SpotPriceType _spotPriceType;
    private readonly ISymbol _symbol;

    public ShiftedQuoteValueSource(
        ISymbol symbol,
        SpotPriceType spotPriceType,
        IShiftedQuotesProvider shiftedQuotesProvider)
    {
        _symbol = symbol;
        _spotPriceType = spotPriceType;
        // The quote type is derived once here and then used as the bit filter in OnQuotesChanged.
        _quoteType = _spotPriceType.ToQuoteType();
        _shiftedQuotesProvider = shiftedQuotesProvider;

        _symbol.QuotesChanged += OnQuotesChanged;
    }

    private void OnQuotesChanged(QuoteType changedQuoteTypes)
    {
        if (changedQuoteTypes.HasBitFlag(_quoteType))
        {
            Invalidate();
        }
    }

    protected override Quote? CalculateValue()
    {
        return _shiftedQuotesProvider.GetSpotQuote(_symbol, _spotPriceType);
    }

    /// <summary>
    /// Detaching here stops the symbol from invalidating this source after disposal.
    /// </summary>
    public void Dispose()
    {
        _symbol.QuotesChanged -= OnQuotesChanged;
    }
}
