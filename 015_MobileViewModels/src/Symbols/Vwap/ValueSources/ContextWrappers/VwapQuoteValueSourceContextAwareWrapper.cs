/*
 * Provides a VWAP quote for one market-depth side and follows the symbol and size contexts.
 * Whenever either context changes, it disposes its inner value source and builds a new
 * live-subscription source for the current symbol and size. It then invalidates itself, between
 * the Before and After events. Its value is read straight from the inner source, and every inner
 * invalidation is forwarded as its own. Dispose unsubscribes from both contexts and from the inner
 * source, then disposes the inner source.
 */
using System.Diagnostics.CodeAnalysis;
using NotNullAttribute = System.Diagnostics.CodeAnalysis.NotNullAttribute;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols.MarketDepth;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Quotes.Vwap;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Symbols.Vwap.ValueSources.ContextWrappers
{
    public class VwapQuoteValueSourceContextAwareWrapper : ValueSourcePerDependency<Quote?>, IVwapQuoteValueSourceContextAwareWrapper
    {
        private readonly MarketDepthQuoteType _marketDepthQuoteType;

        private readonly ISizeContext _sizeContext;

        private readonly ISymbolContext _symbolContext;

        private readonly IVwapWithSpotQuoteFallbackValueSourceFactory _vwapWithSpotQuoteFallbackValueSourceFactory;

        /// <summary>
        /// Set at the end of Dispose. After that, context change events return at once and no new
        /// inner source is built.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Replaced on every context change. Only the current instance is subscribed to, and it is
        /// owned and disposed by this wrapper.
        /// </summary>
        private IValueSourcePerDependency<Quote?> _vwapQuotesValueSource;

        public VwapQuoteValueSourceContextAwareWrapper([NotNull] IVwapWithSpotQuoteFallbackValueSourceFactory vwapWithSpotQuoteFallbackValueSourceFactory,
                                                       [NotNull] ISymbolContext symbolContext,
                                                       [NotNull] ISizeContext sizeContext,
                                                       MarketDepthQuoteType marketDepthQuoteType)
            : base(ThreadKind.UiThread)
        {
            _vwapWithSpotQuoteFallbackValueSourceFactory = vwapWithSpotQuoteFallbackValueSourceFactory;
            _symbolContext = symbolContext;
            _sizeContext = sizeContext;
            _marketDepthQuoteType = marketDepthQuoteType;

            // Both contexts share one handler, so a change to either the size or the symbol leads
            // to the same full rebuild.
            _sizeContext.ValueChanged += OnContextValueChanged;
            _symbolContext.ValueChanged += OnContextValueChanged;

            // Builds the first inner source now, so Value can be read straight after construction.
            UpdateInnerValueSource();
        }

        public event System.Action BeforeRecreateInnerValueSource;

        public event System.Action AfterRecreateInnerValueSource;

        private void OnInnerValueSourceInvalidated()
        {
            Invalidate();
        }

        private void OnContextValueChanged()
        {
            if (_isDisposed)
                return;

            // Raised before the old inner source is disposed, so listeners can detach from
            // anything tied to it.
            BeforeRecreateInnerValueSource.Raise();

            UpdateInnerValueSource();
            // The new source may report a different quote, so consumers are told to recompute from
            // it.
            Invalidate();
            AfterRecreateInnerValueSource.Raise();
        }

        private void UpdateInnerValueSource()
        {
            // The inner source is null only on the first call, which comes from the constructor.
            if (_vwapQuotesValueSource != null)
            {
                // Detaching before disposal keeps the old source from invalidating this wrapper
                // after it has been replaced.
                _vwapQuotesValueSource.Invalidated -= OnInnerValueSourceInvalidated;
                _vwapQuotesValueSource.Dispose();
            }

            // Uses the context values as they are now. A later change is picked up only through
            // OnContextValueChanged.
            _vwapQuotesValueSource = _vwapWithSpotQuoteFallbackValueSourceFactory.CreateWithLiveSubscription(_symbolContext.Value, _sizeContext.Value, _marketDepthQuoteType);
            _vwapQuotesValueSource.Invalidated += OnInnerValueSourceInvalidated;
        }

        protected override Quote? CalculateValue()
        {
            return _vwapQuotesValueSource.Value;
        }

        public override void Dispose()
        {
            _sizeContext.ValueChanged -= OnContextValueChanged;
            _symbolContext.ValueChanged -= OnContextValueChanged;
            // The inner source is detached and disposed here, so its invalidations stop reaching
            // this wrapper before the base is disposed.
            _vwapQuotesValueSource.Invalidated -= OnInnerValueSourceInvalidated;

            _vwapQuotesValueSource.Dispose();

            base.Dispose();

            _isDisposed = true;
        }
    }
}
