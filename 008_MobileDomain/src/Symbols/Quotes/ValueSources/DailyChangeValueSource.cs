using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.Quotes.ValueSources
{
    /// <summary>
    /// A symbol's change since the daily open: the bid against the open, in pips and in percent. Null
    /// until both the bid and the open are known. Invalidates when either of them changes.
    /// </summary>
    public sealed class DailyChangeValueSource : ValueSourcePerDependency<PriceDeviation?>, IQuotesChangedListener
    {
        private readonly ISymbol _symbol;
        private readonly IPriceDeviationCalculationService _priceDeviationCalculationService;

        public DailyChangeValueSource(ISymbol symbol, IPriceDeviationCalculationService priceDeviationCalculationService)
        {
            _symbol = symbol;
            _priceDeviationCalculationService = priceDeviationCalculationService;

            _symbol.QuotesChangedEvent.AddListener(this);
        }

        public void OnQuotesChanged(IQuoteChangedFlags quoteChangedFlags)
        {
            if (quoteChangedFlags.WasBidChanged || quoteChangedFlags.WasOpenChanged)
            {
                Invalidate();
            }
        }

        protected override PriceDeviation? CalculateValue()
        {
            var bid = _symbol.Bid;
            var open = _symbol.Open;
            if (bid == null || open == null)
            {
                return null;
            }

            return new PriceDeviation(
                _priceDeviationCalculationService.CalculatePriceDeviationInPips(bid.Value.Value, open.Value, _symbol.DigitsInfo.PipSize),
                _priceDeviationCalculationService.CalculatePriceDeviationInPercentage(bid.Value.Value, open.Value));
        }

        public override void Dispose()
        {
            _symbol.QuotesChangedEvent.RemoveListener(this);
            base.Dispose();
        }
    }
}
