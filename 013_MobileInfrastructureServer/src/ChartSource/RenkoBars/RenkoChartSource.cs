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
public sealed class RenkoChartSource : ChartSourceBase<TrendBarsSourceData>, ILiveQuoteListener
{
    public const int BarsCountPerRequest = 500;

    private readonly IProtoRenkoBidTranslator _protoRenkoBidTranslator;
    private readonly IRenkoBarAggregatorFactory _renkoBarAggregatorFactory;
    private readonly RenkoFramePeriod _renkoFramePeriod;
    private readonly IServerCommunicator _serverCommunicator;

    private IRenkoBarAggregator _aggregator;
    private ChartQuote? _initialLiveQuote;
    private ISymbol _symbolModel;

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
        : base(
            symbolName,
            framePeriod,
            new TrendBarsSourceData(BarsCountPerRequest),
            cacheProvider,
            symbolRepository,
            chartSourceTokenFactory,
            spotQuoteSubscriptionManager,
            timeStampSubscriptionManager,
            privateCancellationTokenFactory,
            chartGoToDateTimeMediator)
    {
        _renkoFramePeriod = (RenkoFramePeriod)framePeriod;
        _serverCommunicator = serverCommunicator;
        _protoRenkoBidTranslator = protoRenkoBidTranslator;
        _renkoBarAggregatorFactory = renkoBarAggregatorFactory;
    }

    public override void InvokeCommand(IChartSourceCommand command)
    {
        command.Handle(Data);
    }

    /// <summary>
    /// Quotes are taken only once the initial load has created the aggregator.
    /// </summary>
    public void HandleLiveQuote(ChartQuote chartQuote)
    {
        if (Error.HasValue || !IsInitialLoaded || _aggregator == null)
        {
            return;
        }

        try
        {
            _aggregator.Apply(chartQuote);
        }
        catch (OverflowException)
        {
            // More bricks from one quote than the aggregator allows: the data cannot be shown.
            Error = ChartSourceErrorType.InvalidData;
            return;
        }

        Publish(_aggregator.Flush(withLive: true));
    }

    protected override void OnLiveDataUpdate(bool isNewBar)
    {
        if (_aggregator != null)
        {
            Publish(_aggregator.Flush(withLive: true));
        }
    }

    protected override async Task<ChartSourcePromiseResult> OnInitialLoad(ISymbol symbolModel,
        CancellationToken cancellationToken, DateTime? customStartDateTime = null)
    {
        _aggregator = null;
        _initialLiveQuote = null;
        _symbolModel = symbolModel;

        PromiseResult subscribed = await UnsubscribeFromQuotesAndSubscribeAgain(symbolModel, cancellationToken);
        if (!subscribed.Succeed)
        {
            return ChartSourcePromiseResult.CreateFailed(ChartSourceErrorType.TimeOut);
        }

        ChartSourceWithLiveDataPromiseResult<ChartQuote?> result = await RequestHistory(symbolModel,
            customStartDateTime, DateTime.UtcNow, customStartDateTime == null ? BarsCountPerRequest : null,
            cancellationToken);

        if (result.Succeed)
        {
            _initialLiveQuote = result.LiveData;
        }

        return ToChartSourceResult(result);
    }

    protected override IPromise<ChartSourcePromiseResult> OnHistoryLoad(ISymbol symbolModel,
        CancellationToken cancellationToken)
    {
        if (Count == 0)
        {
            throw new InvalidOperationException();
        }

        return RequestHistory(symbolModel, null, Data.OpenTime[0].DateTime.AddMilliseconds(-1), BarsCountPerRequest,
                cancellationToken)
            .ConvertResult(ToChartSourceResult);
    }

    protected override void CreateLiveTrendbarAndApplyScheduledQuotes(TrendBar resultLiveTrendBar)
    {
        _aggregator = _renkoBarAggregatorFactory.Create(_symbolModel, _renkoFramePeriod, _initialLiveQuote);
        Publish(_aggregator.Flush(withLive: true));
    }

    private IPromise<ChartSourceWithLiveDataPromiseResult<ChartQuote?>> RequestHistory(ISymbol symbolModel,
        DateTime? fromTimestamp, DateTime endTime, int? count, CancellationToken cancellationToken)
    {
        return new GetRenkoBarsHistoryPromise(symbolModel, _renkoFramePeriod, fromTimestamp, endTime, count,
            _serverCommunicator, _protoRenkoBidTranslator, _renkoBarAggregatorFactory, cancellationToken);
    }

    private static ChartSourcePromiseResult ToChartSourceResult(ChartSourceWithLiveDataPromiseResult<ChartQuote?> result)
    {
        return result is { Succeed: true }
            ? ChartSourcePromiseResult.CreateSuccess(result.Data, result.HasMoreData)
            : ChartSourcePromiseResult.CreateFailed(result?.Error ?? ChartSourceErrorType.Unknown);
    }

    private void Publish(IAggregateResult aggregateResult)
    {
        OnLiveDataUpdated(aggregateResult.Result, aggregateResult.IsNewBar);
    }
}
