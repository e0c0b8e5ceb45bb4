/*
 * Computes the spread in pips between the VWAP ask and bid quotes for one symbol and size. One
 * context-aware wrapper is created for each side. Either side's invalidation invalidates the
 * spread. Both wrappers are detached and disposed together with this source.
 */
using System.Diagnostics.CodeAnalysis;
using NotNullAttribute = System.Diagnostics.CodeAnalysis.NotNullAttribute;
using Core.Tools.Threading;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols.MarketDepth;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Symbols.Vwap.ValueSources.ContextWrappers;

namespace Mobile.ViewModels.Symbols.Vwap.ValueSources
{
    public class SpreadFromVwapQuoteValueSource : ValueSourcePerDependency<decimal?>
    {
        private readonly IVwapQuoteValueSourceContextAwareWrapper _askValueSource;

        private readonly IVwapQuoteValueSourceContextAwareWrapper _bidValueSource;

        public SpreadFromVwapQuoteValueSource([NotNull] ISymbolContext symbolContext,
                                              [NotNull] ISizeContext sizeContext,
                                              [NotNull] IVwapQuoteValueSourceFactory vwapQuoteValueSourceFactory)
            : base(ThreadKind.UiThread)
        {
            // Both sides get the same symbol and size contexts, so a context change rebuilds the
            // ask and the bid together.
            _askValueSource = vwapQuoteValueSourceFactory.Create(MarketDepthQuoteType.Ask, symbolContext, sizeContext);
            _askValueSource.Invalidated += OnInnerValueSourceInvalidated;

            _bidValueSource = vwapQuoteValueSourceFactory.Create(MarketDepthQuoteType.Bid, symbolContext, sizeContext);
            _bidValueSource.Invalidated += OnInnerValueSourceInvalidated;
        }

        private void OnInnerValueSourceInvalidated()
        {
            Invalidate();
        }

        protected override decimal? CalculateValue()
        {
            Quote? askQuote = _askValueSource.Value;
            Quote? bidQuote = _bidValueSource.Value;

            // If either side has no quote, the spread is null rather than a partial value.
            if (!askQuote.HasValue || !bidQuote.HasValue)
                return null;

            // Ask minus bid is converted to pips. For example, a bid of 1.1010 and an ask of
            // 1.1012 pass a difference of 0.0002 to ToPips.
            return (askQuote.Value - bidQuote.Value).ToPips();
        }

        public override void Dispose()
        {
            // Handlers are detached first so that disposing a wrapper cannot invalidate this
            // source while it is being torn down.
            _askValueSource.Invalidated -= OnInnerValueSourceInvalidated;
            _bidValueSource.Invalidated -= OnInnerValueSourceInvalidated;

            _askValueSource.Dispose();
            _bidValueSource.Dispose();

            base.Dispose();
        }
    }
}
