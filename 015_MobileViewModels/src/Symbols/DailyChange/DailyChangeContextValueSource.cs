/*
 * Exposes the daily price change of whichever symbol the shared symbol context currently holds. It
 * keeps one inner daily-change source for that symbol, made by the price-deviation factory, and
 * forwards that source's invalidations as its own. When the symbol changes, it disposes the inner
 * source, builds one for the new symbol, then invalidates so readers fetch the new value.
 */
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols.Quotes.ValueSources;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Symbols.DailyChange
{
    [Export(Core.Container.InstanceKind.SingleInstancePerContainer, typeof (IDailyChangeValueSource))]
    public class DailyChangeContextValueSource : ValueSource<Domain.Symbols.PriceDeviation?>, IDailyChangeValueSource, IDailyChangeContextValueSource
    {
        private readonly IPriceDeviationValueSourceFactory _priceDeviationValueSourceFactory;
        private readonly ISymbolContext _symbolContext;
        private IValueSourcePerDependency<Domain.Symbols.PriceDeviation?> _innerValueSource;

        public DailyChangeContextValueSource(ISymbolContext symbolContext,
                                             IPriceDeviationValueSourceFactory priceDeviationValueSourceFactory)
            : base(ThreadKind.Any)
        {
            _symbolContext = symbolContext;
            _priceDeviationValueSourceFactory = priceDeviationValueSourceFactory;

            _symbolContext.ValueChanged += OnSymbolChanged;

            InitializeInnerValueSource();
        }

        /// <summary>
        /// The old source is unsubscribed and disposed before it is replaced, so it can no longer
        /// invalidate this one. Invalidate comes last, so recalculation reads the new source.
        /// </summary>
        private void OnSymbolChanged()
        {
            DisposeInnerValueSource();
            InitializeInnerValueSource();
            Invalidate();
        }

        private void InitializeInnerValueSource()
        {
            _innerValueSource = _priceDeviationValueSourceFactory.CreateDailyChange(_symbolContext.Value);
            _innerValueSource.Invalidated += OnInnerValueSourceInvalidated;
        }

        private void DisposeInnerValueSource()
        {
            _innerValueSource.Invalidated -= OnInnerValueSourceInvalidated;
            _innerValueSource.Dispose();
        }

        private void OnInnerValueSourceInvalidated() { Invalidate(); }
        /// <summary>
        /// The value is read from whichever inner source is current at the time of the call.
        /// </summary>
        protected override Domain.Symbols.PriceDeviation? CalculateValue() { return _innerValueSource.Value; }

        /// <summary>
        /// The context handler is removed first, so a late symbol change cannot create a new inner
        /// source during teardown.
        /// </summary>
        public void Dispose()
        {
            _symbolContext.ValueChanged -= OnSymbolChanged;

            DisposeInnerValueSource();
        }
    }
}
