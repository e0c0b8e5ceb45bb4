/*
 * Loads range bars for one symbol from the server and keeps the newest bar updated from live
 * quotes. The initial load and each older page both go through RequestHistory, which wraps a range
 * bars promise in a retrying promise driven by the injected scheduler. ToChartSourceResult then
 * converts each reply into the base class's result type. CreateLiveTrendbarAndApplyScheduledQuotes
 * starts a new aggregator from the live bar it is given. From then on each live quote goes through
 * Apply, and built bars come back through Flush.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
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
using Mobile.Infrastructure.Server.ChartSource.FrequencyLimit;
using Mobile.Infrastructure.Server.ChartSource.Ticks;
using Mobile.Infrastructure.Server.Symbol;

namespace Mobile.Infrastructure.Server.ChartSource.RangeBars
{
    /// <summary>
    /// Chart source of range bars. History requests wait behind the shared retry scheduler when the
    /// server limits their frequency; live quotes go through a range bar aggregator started from the
    /// live bar of the initial load.
    /// </summary>
    [Export(InstanceKind.TransientLazy)]
    public sealed class RangeChartSource : AggregatedBarsChartSourceBase<IRangeBarAggregator>
    {
        private readonly IGetBarsHistoryPromiseRetryScheduler _retryScheduler;
        private readonly IProtoRangeBarTranslator _protoRangeBarTranslator;
        private readonly IRangeBarAggregatorFactory _rangeBarAggregatorFactory;
        private readonly RangeFramePeriod _rangeFramePeriod;
        private readonly IServerCommunicator _serverCommunicator;

        public RangeChartSource(string symbolName,
            ChartFramePeriod framePeriod,
            IChartSourceCacheProvider cacheProvider,
            ISymbolRepository symbolRepository,
            ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager,
            IQuoteTimeStampSubscriptionManager timeStampSubscriptionManager,
            Func<IChartSource, IChartSourceToken> chartSourceTokenFactory,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            IChartGoToDateTimeMediator chartGoToDateTimeMediator,
            IServerCommunicator serverCommunicator,
            IProtoRangeBarTranslator protoRangeBarTranslator,
            IRangeBarAggregatorFactory rangeBarAggregatorFactory,
            IGetBarsHistoryPromiseRetryScheduler retryScheduler)
            : base(symbolName, framePeriod, cacheProvider, symbolRepository, spotQuoteSubscriptionManager,
                timeStampSubscriptionManager, chartSourceTokenFactory, privateCancellationTokenFactory,
                chartGoToDateTimeMediator)
        {
            // The cast throws InvalidCastException if this source is built with any period other
            // than a RangeFramePeriod.
            _rangeFramePeriod = (RangeFramePeriod)framePeriod;
            _serverCommunicator = serverCommunicator;
            _protoRangeBarTranslator = protoRangeBarTranslator;
            _rangeBarAggregatorFactory = rangeBarAggregatorFactory;
            _retryScheduler = retryScheduler;
        }

        /// <summary>
        /// Restarts live quotes, then requests the newest page of history ending now. Without
        /// customStartDateTime the page is limited to BarsCountPerRequest bars. With it, count is
        /// null, so every bar from that date up to now is requested.
        /// </summary>
        protected override async Task<ChartSourcePromiseResult> OnInitialLoad(ISymbol symbolModel,
            CancellationToken cancellationToken, DateTime? customStartDateTime = null)
        {
            // If live quotes cannot be restarted, the load ends as TimeOut before any bars are
            // requested.
            if (!await RestartLiveQuotes(symbolModel, cancellationToken))
            {
                return ChartSourcePromiseResult.CreateFailed(ChartSourceErrorType.TimeOut);
            }

            // The last bar of the newest page is always the live one.
            ChartSourceWithLiveDataPromiseResult<TrendBar> result = await RequestHistory(symbolModel,
                customStartDateTime, DateTime.UtcNow, customStartDateTime == null ? BarsCountPerRequest : null,
                alwaysTakeLastBarAsLive: true, cancellationToken);

            return ToChartSourceResult(result);
        }

        /// <summary>
        /// Older pages end at GetOlderHistoryEndTime and ask for BarsCountPerRequest bars. Their
        /// last bar is not forced to be live, since only the newest page holds the live bar.
        /// </summary>
        protected override IPromise<ChartSourcePromiseResult> OnHistoryLoad(ISymbol symbolModel,
            CancellationToken cancellationToken)
        {
            return RequestHistory(symbolModel, null, GetOlderHistoryEndTime(), BarsCountPerRequest,
                    alwaysTakeLastBarAsLive: false, cancellationToken)
                .ConvertResult(ToChartSourceResult);
        }

        /// <summary>
        /// The aggregator continues from resultLiveTrendBar instead of starting empty, so live
        /// quotes extend the bar the server reported. It replaces any earlier Aggregator before
        /// PublishAggregate is called.
        /// </summary>
        protected override void CreateLiveTrendbarAndApplyScheduledQuotes(TrendBar resultLiveTrendBar)
        {
            Aggregator = _rangeBarAggregatorFactory.Create(SymbolModel, _rangeFramePeriod, resultLiveTrendBar);
            PublishAggregate();
        }

        /// <summary>
        /// The range aggregator reports no failure, so this always returns true.
        /// </summary>
        protected override bool Apply(IRangeBarAggregator aggregator, ChartQuote chartQuote)
        {
            aggregator.Apply(chartQuote);
            return true;
        }

        protected override IAggregateResult Flush(IRangeBarAggregator aggregator) => aggregator.Flush();

        private IPromise<ChartSourceWithLiveDataPromiseResult<TrendBar>> RequestHistory(ISymbol symbolModel,
            DateTime? fromTimestamp, DateTime endTime, int? count, bool alwaysTakeLastBarAsLive,
            CancellationToken cancellationToken)
        {
            // The lambda builds and begins a new GetRangeBarsHistoryPromise on every call, so each
            // retry sends a fresh request with the same arguments instead of reusing a finished
            // promise.
            var factory = new GetHistoryBarsPromiseFactoryWrapper<TrendBar>(() =>
                new GetRangeBarsHistoryPromise(symbolModel, _rangeFramePeriod, fromTimestamp, endTime, count,
                    _serverCommunicator, _protoRangeBarTranslator, cancellationToken, alwaysTakeLastBarAsLive).Begin());

            // The same cancellationToken goes to the retrying wrapper and to every inner request
            // it creates.
            return new GetHistoryBarsExecutablePromiseWithRetry<TrendBar>(cancellationToken, factory, _retryScheduler)
                .Begin();
        }

        /// <summary>
        /// A null result, or one whose Succeed is false, becomes a failure carrying its Error, or
        /// Unknown when Error is null. A success copies the data, HasMoreData and the live bar.
        /// </summary>
        private static ChartSourcePromiseResult ToChartSourceResult(ChartSourceWithLiveDataPromiseResult<TrendBar> result)
        {
            return result is { Succeed: true }
                ? ChartSourcePromiseResult.CreateSuccess(result.Data, result.HasMoreData, result.LiveData)
                : ChartSourcePromiseResult.CreateFailed(result?.Error ?? ChartSourceErrorType.Unknown);
        }
    }
}
