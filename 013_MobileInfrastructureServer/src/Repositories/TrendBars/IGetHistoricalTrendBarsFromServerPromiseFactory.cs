/*
 * Creates a server promise for historical trend bars of a symbol and time frame, optionally Heikin
 * Ashi, up to an end timestamp with optional start and bar count, cancellable by token.
 */
using System;
using Mobile.Domain.Promises;
using Mobile.Infrastructure.Server.ChartSource.FrequencyLimit;
using Mobile.Domain.Symbols;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.Repositories.TrendBars;

public interface IGetHistoricalTrendBarsFromServerPromiseFactory
{
    IGetHistoricalDataFromServerPromise<HistoricalTrendBarsPromiseResult> Create(bool isHeikinAshi, ISymbol symbol, TimeFrame timeFrame, DateTime? fromTimestamp, DateTime toTimestamp, uint? count, CancellationToken cancellationToken);
}
