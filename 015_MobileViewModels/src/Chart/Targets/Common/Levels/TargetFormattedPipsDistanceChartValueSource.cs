/*
 * Produces the formatted pips distance between a target level's price and the chart symbol's
 * current quote, for the main thread kind. It listens to quote changes on the current symbol and
 * to the wrapper replacing that symbol. Both paths call Invalidate, so CalculateValue runs again.
 * When the symbol is replaced, the quote listener moves to the new symbol.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Chart.Symbol;
using Core.Tools.Threading;

namespace Mobile.ViewModels.Chart.Targets.Common.Levels
{
    public class TargetFormattedPipsDistanceChartValueSource : ValueSourcePerDependency<string>
    {
        /// <summary>
        /// Chooses the quote side, and is also passed to the pips calculation together with the
        /// current quote and _price.
        /// </summary>
        private readonly bool _isRising;
        private readonly IPipsCalculationService _pipsCalculationService;
        private readonly IPipsFormatService _pipsFormatService;
        private readonly decimal _price;
        private readonly QuotesChangedEventListener _quotesChangedEventListener;
        private readonly IChartSymbolWrapper _symbolWrapper;
        private ISymbol? _symbol;

        public TargetFormattedPipsDistanceChartValueSource(
            bool isRising,
            decimal price,
            IChartSymbolWrapper symbolWrapper,
            IPipsCalculationService pipsCalculationService,
            IPipsFormatService pipsFormatService) : base(ThreadKind.Main)
        {
            _isRising = isRising;
            _price = price;
            _symbolWrapper = symbolWrapper;
            _pipsCalculationService = pipsCalculationService;
            _pipsFormatService = pipsFormatService;
            _symbol = symbolWrapper.MainThreadSymbol;
            _quotesChangedEventListener = new QuotesChangedEventListener(OnQuotesChanged);

            _symbolWrapper.MainThreadReplaced += OnMainThreadSymbolWrapperReplaced;
            SubscribeToSymbol();
        }

        protected override string CalculateValue()
        {
            // Rising levels are measured from the Ask and all others from the Bid. With no symbol,
            // or no quote on that side, the text is empty.
            var price = _isRising ? _symbol?.Ask?.Value : _symbol?.Bid?.Value;

            if (_symbol == null || price == null)
                return string.Empty;

            var pipValue = _pipsCalculationService.CalculateProfitInPips(_isRising, price.Value, _price,
                _symbol.DigitsInfo.PipSize);

            return _pipsFormatService.FormatPipsWithTitle(_symbol.DigitsInfo, pipValue);
        }

        private void SubscribeToSymbol()
        {
            _symbol?.QuotesChangedEvent.AddListener(_quotesChangedEventListener, true);
        }

        private void UnsubscribeFromSymbol()
        {
            _symbol?.QuotesChangedEvent.RemoveListener(_quotesChangedEventListener);
        }

        private void OnQuotesChanged(IQuoteChangedFlags flags)
        {
            Invalidate();
        }

        private void OnMainThreadSymbolWrapperReplaced()
        {
            // The old symbol has to be unsubscribed before _symbol is overwritten; otherwise the
            // removal would target the new symbol and the old listener would keep invalidating
            // this source.
            UnsubscribeFromSymbol();
            _symbol = _symbolWrapper.MainThreadSymbol;
            SubscribeToSymbol();
            Invalidate();
        }

        public override void Dispose()
        {
            // Base disposal runs first, then both subscriptions are removed so neither the wrapper
            // nor the symbol keeps calling into this source.
            base.Dispose();

            _symbolWrapper.MainThreadReplaced -= OnMainThreadSymbolWrapperReplaced;
            UnsubscribeFromSymbol();
        }
    }
}
