/*
 * Creates per-symbol value sources for an optional daily price change and for the sign of the
 * daily deviation.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.Quotes.ValueSources
{
    public interface IPriceDeviationValueSourceFactory
    {
        IValueSourcePerDependency<PriceDeviation?> CreateDailyChange(ISymbol symbol);

        IValueSourcePerDependency<DeviationSign> CreateDailyPriceDeviationSign(ISymbol symbol);
    }
}
