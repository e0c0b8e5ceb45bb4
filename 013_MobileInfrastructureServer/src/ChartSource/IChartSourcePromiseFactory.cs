using System;
using System.Threading;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.ChartSource;

/// <summary>
/// Creates the server promises a chart source loads its data with.
/// </summary>
public interface IChartSourcePromiseFactory
{
    IPromise<GetSymbolLiveQuotePromiseResult> GetSymbolLiveQuote(ISymbol symbolModel, CancellationToken cancellationToken);

    /// <summary>
    /// Ticks up to endTime: from fromTimestamp when given, otherwise the last count ticks.
    /// </summary>
    IPromise<ChartSourcePromiseResult> GetTicksHistory(ISymbol symbolModel, DateTime? fromTimestamp, DateTime endTime,
        int count, CancellationToken cancellationToken);
}
