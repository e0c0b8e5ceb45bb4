/*
 * Builds the standard candle form of the time bar source. It passes its dependencies to
 * TimeBarsChartSourceBase with isHeikinAshi false and adds no behaviour of its own. The period
 * arrives as a plain ChartFramePeriod and is cast to StandardTimeFramePeriod to read its time
 * frame. Building this source with any other period type therefore throws InvalidCastException
 * before the base constructor runs.
 */
using System;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Infrastructure.Server.ChartSource.Cache;
using Mobile.Infrastructure.Server.Repositories.TrendBars;
using Mobile.Infrastructure.Server.Symbol;

namespace Mobile.Infrastructure.Server.ChartSource.ServerTimeBars;

/// <summary>
/// Chart source of standard time bars (candles of one time frame).
/// </summary>
[Export(InstanceKind.TransientLazy)]
public sealed class StandardChartSource : TimeBarsChartSourceBase
{
    /// <summary>
    /// As in the Heikin-Ashi source, the base receives chartSourceTokenFactory ahead of the spot
    /// quote manager, a different order from this constructor's parameters.
    /// </summary>
    public StandardChartSource(string symbolName,
        ChartFramePeriod framePeriod,
        IChartSourceCacheProvider cacheProvider,
        ISymbolRepository symbolRepository,
        ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager,
        IQuoteTimeStampSubscriptionManager timeStampSubscriptionManager,
        Func<IChartSource, IChartSourceToken> chartSourceTokenFactory,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IChartGoToDateTimeMediator chartGoToDateTimeMediator,
        IGetHistoricalTrendBarsFromServerPromiseFactory historyPromiseFactory,
        ITimeBarMutator timeBarMutator)
        : base(
            symbolName,
            framePeriod,
            ((StandardTimeFramePeriod)framePeriod).Value,
            isHeikinAshi: false,
            cacheProvider,
            symbolRepository,
            chartSourceTokenFactory,
            spotQuoteSubscriptionManager,
            timeStampSubscriptionManager,
            privateCancellationTokenFactory,
            chartGoToDateTimeMediator,
            historyPromiseFactory,
            timeBarMutator)
    {
    }
}
