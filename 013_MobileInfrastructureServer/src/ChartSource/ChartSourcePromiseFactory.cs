/*
 * Builds the chart source promises for a symbol's live quote and its tick history, handing each
 * the services it needs. Every call builds a new promise; nothing is cached or shared between
 * calls beyond these services.
 */
using System;
using System.Threading;
using Core.Container;
using Core.Tools.Timers.PowerConsumingTimer;
using Mobile.Domain.Chart;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.ChartSource.Ticks;
using Mobile.Infrastructure.Server.Symbol.Quotes;

namespace Mobile.Infrastructure.Server.ChartSource;

[Export(typeof(IChartSourcePromiseFactory))]
public class ChartSourcePromiseFactory : IChartSourcePromiseFactory
{
    private readonly IServerCommunicator _communicator;
    /// <summary>
    /// Passed on as a factory rather than an instance, so the history promise, not this class,
    /// decides when to build a ticks provider.
    /// </summary>
    private readonly Func<IHistoricalTicksProvider> _historicalTicksProviderFactory;
    private readonly IProtoSpotEventToSpotQuoteTranslator _protoSpotEventToSpotQuoteTranslator;
    private readonly IPowerConsumingMainThreadTimerFactory _timerFactory;

    public ChartSourcePromiseFactory(
        IServerCommunicator communicator,
        Func<IHistoricalTicksProvider> historicalTicksProviderFactory,
        IProtoSpotEventToSpotQuoteTranslator protoSpotEventToSpotQuoteTranslator,
        IPowerConsumingMainThreadTimerFactory timerFactory)
    {
        _communicator = communicator;
        _historicalTicksProviderFactory = historicalTicksProviderFactory;
        _protoSpotEventToSpotQuoteTranslator = protoSpotEventToSpotQuoteTranslator;
        _timerFactory = timerFactory;
    }

    public IPromise<GetSymbolLiveQuotePromiseResult> GetSymbolLiveQuote(ISymbol symbolModel, CancellationToken cancellationToken)
    {
        return new GetSymbolLiveQuotePromise(symbolModel, _communicator, _protoSpotEventToSpotQuoteTranslator,
            _timerFactory, cancellationToken);
    }

    /// <summary>
    /// A null fromTimestamp, the end time and the count go to the promise unchanged; no checks
    /// happen here.
    /// </summary>
    public IPromise<ChartSourcePromiseResult> GetTicksHistory(ISymbol symbolModel, DateTime? fromTimestamp, DateTime endTime,
        int count, CancellationToken cancellationToken)
    {
        return new GetTicksHistoryPromise(symbolModel, fromTimestamp, endTime, count, _historicalTicksProviderFactory,
            cancellationToken);
    }
}
