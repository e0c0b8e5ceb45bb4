/*
 * Builds promises for historical trend bars, whether plain or Heikin-Ashi. Each Create call
 * returns a new GetTrendBarsHistoryPromise that holds the request parameters together with the
 * shared communicator and bar translator.
 */
using System;
using System.Threading;
using Core.Container;
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols;
using Mobile.Domain.TrendBars;
using Mobile.Infrastructure.Server.ChartSource.FrequencyLimit;
using Mobile.Infrastructure.Server.ChartSource.ServerTimeBars;
using Mobile.Infrastructure.Server.Trendbars.Translators;

namespace Mobile.Infrastructure.Server.Repositories.TrendBars;

[Export(typeof(IGetHistoricalTrendBarsFromServerPromiseFactory))]
public sealed class GetHistoricalTrendBarsFromServerPromiseFactory : IGetHistoricalTrendBarsFromServerPromiseFactory
{
    private readonly IServerCommunicator _serverCommunicator;
    private readonly IProtoTrendBarTranslator _protoTrendBarTranslator;

    public GetHistoricalTrendBarsFromServerPromiseFactory(IServerCommunicator serverCommunicator,
        IProtoTrendBarTranslator protoTrendBarTranslator)
    {
        _serverCommunicator = serverCommunicator;
        _protoTrendBarTranslator = protoTrendBarTranslator;
    }

    /// <summary>
    /// The promise sends its request when Begin is called.
    /// </summary>
    public IGetHistoricalDataFromServerPromise<HistoricalTrendBarsPromiseResult> Create(bool isHeikinAshi, ISymbol symbol,
        TimeFrame timeFrame, DateTime? fromTimestamp, DateTime toTimestamp, uint? count, CancellationToken cancellationToken)
    {
        // Every call creates a new promise. fromTimestamp may be null and count is optional; both
        // are passed through unchanged.
        return new GetTrendBarsHistoryPromise(isHeikinAshi, symbol, timeFrame, fromTimestamp, toTimestamp, count,
            _serverCommunicator, _protoTrendBarTranslator, cancellationToken);
    }
}
