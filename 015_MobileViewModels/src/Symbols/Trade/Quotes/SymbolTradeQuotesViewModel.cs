/*
 * Exposes bid and ask quotes for the size in the size context, each as a calculated field reading
 * its own source. The sources are created through the UI thread dispatcher, so Bid and Ask read
 * null until that action runs. Each source's Invalidated event refreshes its field, which raises
 * the property change. Dispose queues the unsubscription and release of both sources through the
 * dispatcher as well.
 */
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols.MarketDepth;
using Mobile.Domain.Symbols.Quotes;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Symbols.Vwap.ValueSources.ContextWrappers;

namespace Mobile.ViewModels.Symbols.Trade.Quotes
{
    /// <summary>
    /// Each side follows a volume-weighted quote source that rebuilds itself when the symbol or the size
    /// changes; ISymbolTradeQuotesViewModelFactory creates one per call.
    /// </summary>
    [Export(InstanceKind.InstancePerDependency, typeof(ISymbolTradeQuotesViewModel))]
    public sealed class SymbolTradeQuotesViewModel : ViewModel, ISymbolTradeQuotesViewModel
    {
        private readonly ICalculatedField<Quote?> _ask;
        private readonly ICalculatedField<Quote?> _bid;
        private readonly IUIThreadDispatcher _uiThreadDispatcher;
        /// <summary>
        /// Null until the dispatched action runs. The fields read these sources with ?., so Bid and
        /// Ask are null in the meantime.
        /// </summary>
        private IVwapQuoteValueSourceContextAwareWrapper _askSource;
        private IVwapQuoteValueSourceContextAwareWrapper _bidSource;

        public SymbolTradeQuotesViewModel(ISymbolContext symbolContext,
                                          ISizeContext sizeContext,
                                          IVwapQuoteValueSourceFactory vwapQuoteValueSourceFactory,
                                          IUIThreadDispatcher uiThreadDispatcher)
        {
            _uiThreadDispatcher = uiThreadDispatcher;
            // Each field's delegate reads its source's current value at refresh time, so a rebuilt
            // source needs no new field.
            _bid = CalculatedFields.CreateCalculatedField(this, nameof(Bid), () => _bidSource?.Value);
            _ask = CalculatedFields.CreateCalculatedField(this, nameof(Ask), () => _askSource?.Value);
            // The sides' sources are UI thread ones: made, followed, read and released there.
            _uiThreadDispatcher.ExecuteAsync(() =>
            {
                _bidSource = vwapQuoteValueSourceFactory.Create(MarketDepthQuoteType.Bid, symbolContext, sizeContext);
                _askSource = vwapQuoteValueSourceFactory.Create(MarketDepthQuoteType.Ask, symbolContext, sizeContext);
                // Each source's invalidation refreshes only its own field.
                _bidSource.Invalidated += OnBidInvalidated;
                _askSource.Invalidated += OnAskInvalidated;
            }, nameof(SymbolTradeQuotesViewModel));
        }

        public Quote? Bid => _bid.Value;

        public Quote? Ask => _ask.Value;

        private void OnBidInvalidated() => _bid.Refresh();

        private void OnAskInvalidated() => _ask.Refresh();

        public override void Dispose()
        {
            // Release is also queued on the UI thread, unsubscribing before disposing. The
            // base.Dispose call below runs without waiting for it.
            _uiThreadDispatcher.ExecuteAsync(() =>
            {
                _bidSource.Invalidated -= OnBidInvalidated;
                _askSource.Invalidated -= OnAskInvalidated;
                _bidSource.Dispose();
                _askSource.Dispose();
            }, nameof(SymbolTradeQuotesViewModel) + "." + nameof(Dispose));
            base.Dispose();
        }
    }
}
