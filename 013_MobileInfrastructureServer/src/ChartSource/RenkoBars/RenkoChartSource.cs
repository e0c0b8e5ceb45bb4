/*
 * Loads renko bricks for one symbol and keeps the newest brick updated from live quotes.
 * RequestHistory returns a GetRenkoBarsHistoryPromise directly, with no retry wrapper, and its
 * live data is a quote rather than a bar. The initial load stores that quote in _initialLiveQuote.
 * CreateLiveTrendbarAndApplyScheduledQuotes seeds a new aggregator from the stored quote and
 * ignores the bar passed in, so the field must be set before the aggregator is created. Apply
 * turns an overflow into an InvalidData error, and Flush always includes the live brick.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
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

namespace Mobile.Infrastructure.Server.ChartSource.RenkoBars;

/// <summary>
/// Chart source of renko bricks. The server sends the bids that the bricks are built from; the
/// unfinished brick's quote of the newest page starts the aggregator that live quotes go through.
/// </summary>
[Export(InstanceKind.TransientLazy)]
public sealed class RenkoChartSource : AggregatedBarsChartSourceBase<IRenkoBarAggregator>
{
    private readonly IProtoRenkoBidTranslator _protoRenkoBidTranslator;
    private readonly IRenkoBarAggregatorFactory _renkoBarAggregatorFactory;
    private readonly RenkoFramePeriod _renkoFramePeriod;
    private readonly IServerCommunicator _serverCommunicator;

    /// <summary>
    /// Set only by a successful initial load; otherwise it stays null and the aggregator is created
    /// with a null quote.
    /// </summary>
    private ChartQuote? _initialLiveQuote;

    public RenkoChartSource(string symbolName,
        ChartFramePeriod framePeriod,
        IChartSourceCacheProvider cacheProvider,
        ISymbolRepository symbolRepository,
        ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager,
        IQuoteTimeStampSubscriptionManager timeStampSubscriptionManager,
        Func<IChartSource, IChartSourceToken> chartSourceTokenFactory,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IChartGoToDateTimeMediator chartGoToDateTimeMediator,
        IServerCommunicator serverCommunicator,
        IProtoRenkoBidTranslator protoRenkoBidTranslator,
        IRenkoBarAggregatorFactory renkoBarAggregatorFactory)
        : base(symbolName, framePeriod, cacheProvider, symbolRepository, spotQuoteSubscriptionManager,
            timeStampSubscriptionManager, chartSourceTokenFactory, privateCancellationTokenFactory,
            chartGoToDateTimeMediator)
    {
        _renkoFramePeriod = (RenkoFramePeriod)framePeriod;
        _serverCommunicator = serverCommunicator;
        _protoRenkoBidTranslator = protoRenkoBidTranslator;
        _renkoBarAggregatorFactory = renkoBarAggregatorFactory;
    }

    protected override async Task<ChartSourcePromiseResult> OnInitialLoad(ISymbol symbolModel,
        CancellationToken cancellationToken, DateTime? customStartDateTime = null)
    {
        // Cleared first so that a failed reload cannot leave the previous load's quote to seed the
        // next aggregator.
        _initialLiveQuote = null;
        if (!await RestartLiveQuotes(symbolModel, cancellationToken))
        {
            return ChartSourcePromiseResult.CreateFailed(ChartSourceErrorType.TimeOut);
        }

        // Without customStartDateTime the newest BarsCountPerRequest bricks up to now are
        // requested. With it, count is null and everything from that date onward is requested.
        ChartSourceWithLiveDataPromiseResult<ChartQuote?> result = await RequestHistory(symbolModel,
            customStartDateTime, DateTime.UtcNow, customStartDateTime == null ? BarsCountPerRequest : null,
            cancellationToken);

        // Only a successful reply sets the quote; after a failure it stays null from the clear
        // above.
        if (result.Succeed)
        {
            _initialLiveQuote = result.LiveData;
        }

        return ToChartSourceResult(result);
    }

    /// <summary>
    /// Older pages ask for BarsCountPerRequest bricks ending at GetOlderHistoryEndTime. Their live
    /// quote is dropped by ToChartSourceResult, and _initialLiveQuote is left untouched.
    /// </summary>
    protected override IPromise<ChartSourcePromiseResult> OnHistoryLoad(ISymbol symbolModel,
        CancellationToken cancellationToken)
    {
        return RequestHistory(symbolModel, null, GetOlderHistoryEndTime(), BarsCountPerRequest,
                cancellationToken)
            .ConvertResult(ToChartSourceResult);
    }

    /// <summary>
    /// resultLiveTrendBar is ignored; the bricks continue from the stored quote instead.
    /// </summary>
    protected override void CreateLiveTrendbarAndApplyScheduledQuotes(TrendBar resultLiveTrendBar)
    {
        Aggregator = _renkoBarAggregatorFactory.Create(SymbolModel, _renkoFramePeriod, _initialLiveQuote);
        PublishAggregate();
    }

    /// <summary>
    /// Returns false only on OverflowException, after Error is set to InvalidData. Any other
    /// exception is not caught and propagates to the caller.
    /// </summary>
    protected override bool Apply(IRenkoBarAggregator aggregator, ChartQuote chartQuote)
    {
        try
        {
            aggregator.Apply(chartQuote);
            return true;
        }
        catch (OverflowException)
        {
            // More bricks from one quote than the aggregator allows: the data cannot be shown.
            Error = ChartSourceErrorType.InvalidData;
            return false;
        }
    }

    protected override IAggregateResult Flush(IRenkoBarAggregator aggregator) => aggregator.Flush(withLive: true);

    private IPromise<ChartSourceWithLiveDataPromiseResult<ChartQuote?>> RequestHistory(ISymbol symbolModel,
        DateTime? fromTimestamp, DateTime endTime, int? count, CancellationToken cancellationToken)
    {
        return new GetRenkoBarsHistoryPromise(symbolModel, _renkoFramePeriod, fromTimestamp, endTime, count,
            _serverCommunicator, _protoRenkoBidTranslator, _renkoBarAggregatorFactory, cancellationToken);
    }

    /// <summary>
    /// Unlike the range source, no live bar is passed on success: the live quote is read from the
    /// result separately, so the bar argument stays null.
    /// </summary>
    private static ChartSourcePromiseResult ToChartSourceResult(ChartSourceWithLiveDataPromiseResult<ChartQuote?> result)
    {
        return result is { Succeed: true }
            ? ChartSourcePromiseResult.CreateSuccess(result.Data, result.HasMoreData)
            : ChartSourcePromiseResult.CreateFailed(result?.Error ?? ChartSourceErrorType.Unknown);
    }
}
