/*
 * Loads tick bars for one symbol in two server steps. GetSymbolLiveTickBarPromise fetches the
 * current, unfinished bar, and GetTickBarsHistoryPromise then fetches finished bars ending just
 * before it. The current bar becomes the live bar of the initial result.
 * CreateLiveTrendbarAndApplyScheduledQuotes seeds a new aggregator from the bar it receives, and
 * live quotes then go in through Apply and come out through Flush. Older pages use the history
 * promise alone, with no retry wrapper.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Timers.PowerConsumingTimer;
using Mobile.Connection.Translators;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.TrendBars;
using Mobile.Infrastructure.Server.ChartSource.Cache;
using Mobile.Infrastructure.Server.ChartSource.Ticks;
using Mobile.Infrastructure.Server.Symbol;

namespace Mobile.Infrastructure.Server.ChartSource.TickBars;

/// <summary>
/// Chart source of tick bars (more than one tick a bar; T1 has its own source). The current bar
/// comes from the server first, the finished bars before it next; live quotes then go through a
/// tick bar aggregator started from that current bar.
/// </summary>
[Export(InstanceKind.TransientLazy)]
public sealed class TickChartSource : AggregatedBarsChartSourceBase<ITickBarAggregator>
{
    private readonly IProtoTickBarTranslator _protoTickBarTranslator;
    private readonly IServerCommunicator _serverCommunicator;
    private readonly ITickBarAggregatorFactory _tickBarAggregatorFactory;
    private readonly TickFramePeriod _tickFramePeriod;
    private readonly IPowerConsumingMainThreadTimerFactory _timerFactory;

    public TickChartSource(string symbolName,
        ChartFramePeriod framePeriod,
        IChartSourceCacheProvider cacheProvider,
        ISymbolRepository symbolRepository,
        ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager,
        IQuoteTimeStampSubscriptionManager timeStampSubscriptionManager,
        Func<IChartSource, IChartSourceToken> chartSourceTokenFactory,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IChartGoToDateTimeMediator chartGoToDateTimeMediator,
        IServerCommunicator serverCommunicator,
        IProtoTickBarTranslator protoTickBarTranslator,
        ITickBarAggregatorFactory tickBarAggregatorFactory,
        IPowerConsumingMainThreadTimerFactory timerFactory)
        : base(symbolName, framePeriod, cacheProvider, symbolRepository, spotQuoteSubscriptionManager,
            timeStampSubscriptionManager, chartSourceTokenFactory, privateCancellationTokenFactory,
            chartGoToDateTimeMediator)
    {
        // Throws InvalidCastException if this source is built with any period other than a
        // TickFramePeriod.
        _tickFramePeriod = (TickFramePeriod)framePeriod;
        _serverCommunicator = serverCommunicator;
        _protoTickBarTranslator = protoTickBarTranslator;
        _tickBarAggregatorFactory = tickBarAggregatorFactory;
        _timerFactory = timerFactory;
    }

    protected override async Task<ChartSourcePromiseResult> OnInitialLoad(ISymbol symbolModel,
        CancellationToken cancellationToken, DateTime? customStartDateTime = null)
    {
        // Live quotes are restarted before either request; if that fails, the load ends as
        // TimeOut.
        if (!await RestartLiveQuotes(symbolModel, cancellationToken))
        {
            return ChartSourcePromiseResult.CreateFailed(ChartSourceErrorType.TimeOut);
        }

        GetSymbolLiveTickBarPromiseResult live = await new GetSymbolLiveTickBarPromise(symbolModel, _tickFramePeriod,
            _serverCommunicator, _protoTickBarTranslator, _timerFactory, cancellationToken);
        // Any failure to get the current bar is reported as InternalError, whatever the cause.
        if (!live.Succeed)
        {
            return ChartSourcePromiseResult.CreateFailed(ChartSourceErrorType.InternalError);
        }

        // Finished bars end just before the current bar; with no current bar, at the last quote or now.
        DateTime endTime = live.LiveTickBar != null
            ? live.LiveTickBar.OpenDateTime.DateTime.AddMilliseconds(-1)
            : live.LastQuoteTime ?? DateTime.UtcNow;

        // For example, a current bar opened at 10:00:00.000 gives an end of 09:59:59.999, so the
        // bar still being built is not also fetched as a finished bar. When customStartDateTime is
        // given, count is null and every bar from that date is requested.
        ChartSourcePromiseResult history = await new GetTickBarsHistoryPromise(symbolModel, _tickFramePeriod,
            customStartDateTime, endTime, customStartDateTime == null ? BarsCountPerRequest : null,
            _serverCommunicator, _protoTickBarTranslator, cancellationToken);

        // On failure the history result is returned as it is and the live bar is dropped. On
        // success the result is rebuilt only to attach the live bar, which is null when the server
        // returned no current bar.
        return history.Succeed
            ? ChartSourcePromiseResult.CreateSuccess(history.LoadedData, history.HasMoreData, live.LiveTickBar)
            : history;
    }

    /// <summary>
    /// Older pages end at GetOlderHistoryEndTime and carry no live bar, unlike the initial page.
    /// </summary>
    protected override IPromise<ChartSourcePromiseResult> OnHistoryLoad(ISymbol symbolModel,
        CancellationToken cancellationToken)
    {
        return new GetTickBarsHistoryPromise(symbolModel, _tickFramePeriod, null,
            GetOlderHistoryEndTime(), BarsCountPerRequest, _serverCommunicator,
            _protoTickBarTranslator, cancellationToken);
    }

    /// <summary>
    /// The aggregator continues from resultLiveTrendBar instead of starting empty, and replaces any
    /// earlier Aggregator before PublishAggregate is called.
    /// </summary>
    protected override void CreateLiveTrendbarAndApplyScheduledQuotes(TrendBar resultLiveTrendBar)
    {
        Aggregator = _tickBarAggregatorFactory.Create(_tickFramePeriod, resultLiveTrendBar);
        PublishAggregate();
    }

    /// <summary>
    /// The aggregator's bool result is discarded, so every quote is reported to the base as
    /// applied.
    /// </summary>
    protected override bool Apply(ITickBarAggregator aggregator, ChartQuote chartQuote)
    {
        aggregator.Apply(chartQuote);
        return true;
    }

    protected override IAggregateResult Flush(ITickBarAggregator aggregator) => aggregator.Flush();
}
