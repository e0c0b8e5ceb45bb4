using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Infrastructure.Server.ChartSource.Cache;
using Mobile.Infrastructure.Server.ChartSource.Ticks;
using Mobile.Infrastructure.Server.Symbol;

namespace Mobile.Infrastructure.Server.ChartSource;

/// <summary>
/// Chart source whose live bars are built on the client by an aggregator (range, tick, renko).
/// History comes in pages of BarsCountPerRequest bars; the aggregator is created from the initial
/// load and live quotes go through it.
/// </summary>
public abstract class AggregatedBarsChartSourceBase<TAggregator> : ChartSourceBase<TrendBarsSourceData>, ILiveQuoteListener
    where TAggregator : class
{
    public const int BarsCountPerRequest = 500;

    protected AggregatedBarsChartSourceBase(string symbolName, ChartFramePeriod framePeriod,
        IChartSourceCacheProvider cacheProvider, ISymbolRepository symbolRepository,
        ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager, IQuoteTimeStampSubscriptionManager timeStampSubscriptionManager,
        Func<IChartSource, IChartSourceToken> chartSourceTokenFactory, IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IChartGoToDateTimeMediator chartGoToDateTimeMediator)
        : base(symbolName, framePeriod, new TrendBarsSourceData(BarsCountPerRequest), cacheProvider, symbolRepository,
            chartSourceTokenFactory, spotQuoteSubscriptionManager, timeStampSubscriptionManager,
            privateCancellationTokenFactory, chartGoToDateTimeMediator)
    {
    }

    /// <summary>
    /// Null from the start of every initial load until its live bar has created the aggregator.
    /// </summary>
    protected TAggregator Aggregator { get; set; }

    /// <summary>
    /// The symbol of the latest initial load.
    /// </summary>
    protected ISymbol SymbolModel { get; private set; }

    public override void InvokeCommand(IChartSourceCommand command)
    {
        command.Handle(Data);
    }

    /// <summary>
    /// Quotes are taken only once the initial load has created the aggregator.
    /// </summary>
    public void HandleLiveQuote(ChartQuote chartQuote)
    {
        if (Error.HasValue || !IsInitialLoaded || Aggregator == null)
        {
            return;
        }

        if (Apply(Aggregator, chartQuote))
        {
            PublishAggregate();
        }
    }

    protected override void OnLiveDataUpdate(bool isNewBar)
    {
        if (Aggregator != null)
        {
            PublishAggregate();
        }
    }

    /// <summary>
    /// Drops the aggregator of the previous load and subscribes to the symbol's quotes again;
    /// false when the subscription failed.
    /// </summary>
    protected async Task<bool> RestartLiveQuotes(ISymbol symbolModel, CancellationToken cancellationToken)
    {
        Aggregator = null;
        SymbolModel = symbolModel;

        PromiseResult subscribed = await UnsubscribeFromQuotesAndSubscribeAgain(symbolModel, cancellationToken);
        return subscribed.Succeed;
    }

    /// <summary>
    /// The end time of the history page before the oldest loaded bar; there must be one.
    /// </summary>
    protected DateTime GetOlderHistoryEndTime()
    {
        if (Count == 0)
        {
            throw new InvalidOperationException();
        }

        return Data.OpenTime[0].DateTime.AddMilliseconds(-1);
    }

    protected void PublishAggregate()
    {
        IAggregateResult aggregateResult = Flush(Aggregator);
        OnLiveDataUpdated(aggregateResult.Result, aggregateResult.IsNewBar);
    }

    /// <summary>
    /// Applies a live quote; false when the quote made the data invalid and nothing is published.
    /// </summary>
    protected abstract bool Apply(TAggregator aggregator, ChartQuote chartQuote);

    protected abstract IAggregateResult Flush(TAggregator aggregator);
}
