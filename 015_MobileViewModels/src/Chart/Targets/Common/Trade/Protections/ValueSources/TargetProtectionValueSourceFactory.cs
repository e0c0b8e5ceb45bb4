/*
 * Builds the three target protection value sources: LanmeTor, guaranteed stop-loss and stop-loss.
 * Each is made from the caller's symbol context, trade-side context and target trading data, plus
 * the matching price-limit factory held here. The factory keeps no other state, so every call
 * returns a new, independent source.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;
using Mobile.ViewModels.Controls.Protections.Validation.Price;

namespace Mobile.ViewModels.Chart.Targets.Common.Trade.Protections.ValueSources
{
    [Export(typeof(ITargetProtectionValueSourceFactory))]
    public class TargetProtectionValueSourceFactory : ITargetProtectionValueSourceFactory
    {
        private readonly IGslPriceLimitValueSourceFactory _gslPriceLimitValueSourceFactory;
        private readonly IStopLossPriceLimitValueSourceFactory _stopLossPriceLimitValueSourceFactory;
        private readonly ILanmeTorPriceLimitValueSourceFactory _lanmeTorPriceLimitValueSourceFactory;

        public TargetProtectionValueSourceFactory(
            ILanmeTorPriceLimitValueSourceFactory lanmeTorPriceLimitValueSourceFactory,
            IGslPriceLimitValueSourceFactory gslPriceLimitValueSourceFactory,
            IStopLossPriceLimitValueSourceFactory stopLossPriceLimitValueSourceFactory)
        {
            _lanmeTorPriceLimitValueSourceFactory = lanmeTorPriceLimitValueSourceFactory;
            _gslPriceLimitValueSourceFactory = gslPriceLimitValueSourceFactory;
            _stopLossPriceLimitValueSourceFactory = stopLossPriceLimitValueSourceFactory;
        }

        /// <summary>
        /// Callers pass the trade side before the data provider, but the source constructor takes
        /// the symbol context, data provider, limit factory and trade side, in that order.
        /// </summary>
        public ITargetLanmeTorValueSource CreateLanmeTor(
            ISymbolContext symbolContext,
            IContext<TradeSide> tradeSideContext,
            ITargetTradingDataProvider targetTradingDataProvider)
        {
            return new TargetLanmeTorValueSource(
                symbolContext,
                targetTradingDataProvider,
                _lanmeTorPriceLimitValueSourceFactory,
                tradeSideContext);
        }

        /// <summary>
        /// Same pattern as CreateLanmeTor, but with the guaranteed stop-loss limit factory.
        /// </summary>
        public ITargetGuaranteedStopLossValueSource CreateGuaranteedStopLoss(
            ISymbolContext symbolContext,
            IContext<TradeSide> tradeSideContext,
            ITargetTradingDataProvider targetTradingDataProvider)
        {
            // Same constructor argument order as CreateLanmeTor; only the limit factory differs.
            return new TargetGuaranteedStopLossValueSource(
                symbolContext,
                targetTradingDataProvider,
                _gslPriceLimitValueSourceFactory,
                tradeSideContext);
        }

        /// <summary>
        /// Same pattern as CreateLanmeTor, but with the stop-loss limit factory.
        /// </summary>
        public ITargetStopLossValueSource CreateStopLoss(
            ISymbolContext symbolContext,
            IContext<TradeSide> tradeSideContext,
            ITargetTradingDataProvider targetTradingDataProvider)
        {
            // TargetStopLossValueSource bounds the stop-loss limit by the pivot price rather than
            // the target price.
            return new TargetStopLossValueSource(
                symbolContext,
                targetTradingDataProvider,
                _stopLossPriceLimitValueSourceFactory,
                tradeSideContext);
        }
    }
}
