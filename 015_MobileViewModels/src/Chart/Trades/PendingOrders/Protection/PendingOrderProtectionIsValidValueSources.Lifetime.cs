/*
 * Sets up and tears down the validity sources for the stop-loss and LanmeTor protections of
 * pending orders. Each constructor wraps the given entry price context in an adapter, then builds
 * its price limit sources from the symbol context, the side context and that adapter. It then
 * subscribes Invalidate to the protection price, to each limit and to the side. Dispose removes
 * exactly those subscriptions, disposes the limit sources and the adapter it created, and then
 * calls the base.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Protection;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Chart.Trades.Positions.Protection;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;
using Mobile.ViewModels.Controls.Protections.Validation.Price;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.Protection
{
    public partial class StopLossPendingOrderProtectionIsValidValueSource
    {
        /// <summary>
        /// Created and owned by this instance and shared by both limit sources, so it is disposed
        /// only after both of them.
        /// </summary>
        private readonly EntryPriceContextDisposableAdapter _entryPriceContext;

        /// <summary>
        /// Both limits are measured from the order's entry price; the value is recalculated when the
        /// line price, the side or either limit changes.
        /// </summary>
        public StopLossPendingOrderProtectionIsValidValueSource(
            ISymbolContext symbolContext,
            IContext<TradeSide> tradeSideContext,
            IEntryPriceContextDisposable entryPriceContextDisposable,
            IProtectionPriceValueSource protectionPriceValueSource,
            IStopLossPriceLimitValueSourceFactory stopLossPriceLimitValueSourceFactory,
            IGslPriceLimitValueSourceFactory gslPriceLimitValueSourceFactory,
            IStopLossBuySellPriceValidator stopLossBuySellPriceValidator,
            IStopLossProtection orderStopLossProtection)
        {
            _tradeSideContext = tradeSideContext;
            _protectionPriceValueSource = protectionPriceValueSource;
            _stopLossBuySellPriceValidator = stopLossBuySellPriceValidator;
            _orderStopLossProtection = orderStopLossProtection;
            // The adapter has to exist before the limit sources, because both factories receive
            // it.
            _entryPriceContext = new EntryPriceContextDisposableAdapter(entryPriceContextDisposable);
            // Both limit sources are built from the same three inputs, and this instance owns
            // both.
            _stopLossPriceLimitValueSource = stopLossPriceLimitValueSourceFactory.CreateForPendingOrder(symbolContext, tradeSideContext, _entryPriceContext);
            _guaranteedStopLossPriceLimitValueSource = gslPriceLimitValueSourceFactory.CreateForPendingOrder(symbolContext, tradeSideContext, _entryPriceContext);

            // Any one of these four events marks the value as stale. The entry price is not
            // subscribed here directly; it is passed only to the limit sources.
            _protectionPriceValueSource.Invalidated += Invalidate;
            _stopLossPriceLimitValueSource.Invalidated += Invalidate;
            _guaranteedStopLossPriceLimitValueSource.Invalidated += Invalidate;
            // The side is a context rather than a value source, so its ValueChanged event is used
            // instead of Invalidated.
            _tradeSideContext.ValueChanged += Invalidate;
        }

        /// <summary>
        /// Unsubscribes before disposing anything, so no Invalidate arrives from a source that is
        /// being torn down.
        /// </summary>
        public override void Dispose()
        {
            _protectionPriceValueSource.Invalidated -= Invalidate;
            _stopLossPriceLimitValueSource.Invalidated -= Invalidate;
            _guaranteedStopLossPriceLimitValueSource.Invalidated -= Invalidate;
            _tradeSideContext.ValueChanged -= Invalidate;
            // Only the sources created in the constructor are disposed. The protection price
            // source and the side context come from outside and stay alive.
            _stopLossPriceLimitValueSource.Dispose();
            _guaranteedStopLossPriceLimitValueSource.Dispose();
            _entryPriceContext.Dispose();
            base.Dispose();
        }
    }

    public partial class LanmeTorPendingOrderProtectionIsValidValueSource
    {
        /// <summary>
        /// Created and owned by this instance and passed to the limit source, so it is disposed
        /// after that source.
        /// </summary>
        private readonly EntryPriceContextDisposableAdapter _entryPriceContext;

        /// <summary>
        /// The limit is measured from the order's entry price; the value is recalculated when the
        /// line price, the side or the limit changes.
        /// </summary>
        public LanmeTorPendingOrderProtectionIsValidValueSource(
            ISymbolContext symbolContext,
            IContext<TradeSide> tradeSideContext,
            IEntryPriceContextDisposable entryPriceContextDisposable,
            IProtectionPriceValueSource protectionPriceValueSource,
            ILanmeTorPriceLimitValueSourceFactory lanmeTorPriceLimitValueSourceFactory,
            ILanmeTorBuySellPriceValidator lanmeTorBuySellPriceValidator)
        {
            _tradeSideContext = tradeSideContext;
            // Unlike the stop-loss source, this one also keeps the original entry price context in
            // a field.
            _entryPriceContextDisposable = entryPriceContextDisposable;
            _protectionPriceValueSource = protectionPriceValueSource;
            _lanmeTorBuySellPriceValidator = lanmeTorBuySellPriceValidator;
            _entryPriceContext = new EntryPriceContextDisposableAdapter(entryPriceContextDisposable);
            _lanmeTorPriceLimitValueSource = lanmeTorPriceLimitValueSourceFactory.CreateForPendingOrder(symbolContext, tradeSideContext, _entryPriceContext);

            // Three triggers recalculate the value: the line price, the limit and the side.
            _protectionPriceValueSource.Invalidated += Invalidate;
            _lanmeTorPriceLimitValueSource.Invalidated += Invalidate;
            _tradeSideContext.ValueChanged += Invalidate;
        }

        public override void Dispose()
        {
            _protectionPriceValueSource.Invalidated -= Invalidate;
            _lanmeTorPriceLimitValueSource.Invalidated -= Invalidate;
            _tradeSideContext.ValueChanged -= Invalidate;
            // The owned limit source is disposed before the adapter it was built on. The context
            // stored in _entryPriceContextDisposable is not disposed directly here.
            _lanmeTorPriceLimitValueSource.Dispose();
            _entryPriceContext.Dispose();
            base.Dispose();
        }
    }
}
