/*
 * Creates, per symbol, a nullable boolean value source from the trading sessions service, the time
 * service and the active-state clock service, all injected once and shared by every source it
 * builds.
 */
using Core.Container;
using Mobile.Domain.Time;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.TradingSessions
{
    [Export(typeof(ISymbolTradingSessionValueSourceFactory))]
    public sealed class SymbolTradingSessionValueSourceFactory : ISymbolTradingSessionValueSourceFactory
    {
        private readonly ITradingSessionsService _tradingSessionsService;
        private readonly ITimeService _timeService;
        private readonly IActiveStateClockService _clockService;

        public SymbolTradingSessionValueSourceFactory(
            ITradingSessionsService tradingSessionsService,
            ITimeService timeService,
            IActiveStateClockService clockService)
        {
            _tradingSessionsService = tradingSessionsService;
            _timeService = timeService;
            _clockService = clockService;
        }

        /// <summary>
        /// The caller owns the returned source and disposes it to drop its subscriptions.
        /// </summary>
        public IValueSourcePerDependency<bool?> CreateValueSource(ISymbol symbol)
        {
            // Returns a new source on every call, even for the same symbol; the symbol is passed
            // on unchecked, so handling null is left to SymbolTradingSessionValueSource.
            return new SymbolTradingSessionValueSource(symbol, _tradingSessionsService, _timeService, _clockService);
        }
    }
}
