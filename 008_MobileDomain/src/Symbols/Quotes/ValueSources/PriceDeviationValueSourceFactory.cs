/*
 * Builds daily-change value sources for a symbol from the price deviation calculation service, and
 * builds sign sources on top of them. A null symbol yields a constant null change, so its sign
 * source stays Zero for good.
 */
using Core.Container;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.Quotes.ValueSources
{
    [Export(typeof(IPriceDeviationValueSourceFactory))]
    public sealed class PriceDeviationValueSourceFactory : IPriceDeviationValueSourceFactory
    {
        private readonly IPriceDeviationCalculationService _priceDeviationCalculationService;

        public PriceDeviationValueSourceFactory(IPriceDeviationCalculationService priceDeviationCalculationService)
        {
            _priceDeviationCalculationService = priceDeviationCalculationService;
        }

        /// <summary>
        /// The caller owns the returned source. With no symbol the daily change stays unknown.
        /// </summary>
        public IValueSourcePerDependency<PriceDeviation?> CreateDailyChange(ISymbol symbol)
        {
            if (symbol == null)
            {
                return ConstantValueSource.From<PriceDeviation?>(null);
            }

            return new DailyChangeValueSource(symbol, _priceDeviationCalculationService);
        }

        public IValueSourcePerDependency<DeviationSign> CreateDailyPriceDeviationSign(ISymbol symbol)
        {
            // The sign source takes ownership of the daily change source created here and disposes
            // it along with itself, so callers dispose only the sign source.
            return new DailyPriceDeviationSignValueSource(CreateDailyChange(symbol));
        }
    }
}
