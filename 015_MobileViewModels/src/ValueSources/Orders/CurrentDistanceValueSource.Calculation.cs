using Mobile.Domain.Symbols.Quotes;

namespace Mobile.ViewModels.ValueSources.Orders;

public partial class CurrentDistanceValueSource
{
    /// <summary>
    /// Absolute distance in pips between the order price and the quote it would trigger against;
    /// null while that quote is not known yet.
    /// </summary>
    protected override decimal? CalculateValue()
    {
        Quote? quote = GetSpotPriceQuote();
        if (quote == null)
        {
            return null;
        }

        var pipSize = _symbol.DigitsInfo.PipSize;
        if (pipSize == decimal.Zero)
        {
            _logger.Warn($"Pip size of symbol {_symbol.Id} is zero, the distance cannot be calculated");
            return null;
        }

        return _pipsCalculationService.CalculateAbsoluteDistanceInPips(quote.Value.Value, _price, pipSize);
    }
}
