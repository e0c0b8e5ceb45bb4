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
    public sealed class RangeChartSource : ChartSourceBase<TrendBarsSourceData>, ILiveQuoteListener
    {
        public const int BarsCountPerRequest = 500;

        private readonly IGetBarsHistoryPromiseRetryScheduler _retryScheduler;
        private readonly IProtoRangeBarTranslator _protoRangeBarTranslator;
        private readonly IRangeBarAggregatorFactory _rangeBarAggregatorFactory;
        private readonly RangeFramePeriod _rangeFramePeriod;
        private readonly IServerCommunicator _serverCommunicator;

        private IRangeBarAggregator _aggregator;
        private ISymbol _symbolModel;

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
            _rangeFramePeriod = (RangeFramePeriod)framePeriod;
            _serverCommunicator = serverCommunicator;
            _protoRangeBarTranslator = protoRangeBarTranslator;
            _rangeBarAggregatorFactory = rangeBarAggregatorFactory;
            _retryScheduler = retryScheduler;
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

            _aggregator.Apply(chartQuote);
            Publish(_aggregator.Flush());
        }

        protected override void OnLiveDataUpdate(bool isNewBar)
        {
            if (_aggregator != null)
            {
                Publish(_aggregator.Flush());
            }
        }

        protected override async Task<ChartSourcePromiseResult> OnInitialLoad(ISymbol symbolModel,
            CancellationToken cancellationToken, DateTime? customStartDateTime = null)
        {
            _aggregator = null;
            _symbolModel = symbolModel;

            PromiseResult subscribed = await UnsubscribeFromQuotesAndSubscribeAgain(symbolModel, cancellationToken);
            if (!subscribed.Succeed)
            {
                return ChartSourcePromiseResult.CreateFailed(ChartSourceErrorType.TimeOut);
            }

            // The last bar of the newest page is always the live one.
            ChartSourceWithLiveDataPromiseResult<TrendBar> result = await RequestHistory(symbolModel,
                customStartDateTime, DateTime.UtcNow, customStartDateTime == null ? BarsCountPerRequest : null,
                alwaysTakeLastBarAsLive: true, cancellationToken);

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
                    alwaysTakeLastBarAsLive: false, cancellationToken)
                .ConvertResult(ToChartSourceResult);
        }

        protected override void CreateLiveTrendbarAndApplyScheduledQuotes(TrendBar resultLiveTrendBar)
        {
            _aggregator = _rangeBarAggregatorFactory.Create(_symbolModel, _rangeFramePeriod, resultLiveTrendBar);
            Publish(_aggregator.Flush());
        }

        private IPromise<ChartSourceWithLiveDataPromiseResult<TrendBar>> RequestHistory(ISymbol symbolModel,
            DateTime? fromTimestamp, DateTime endTime, int? count, bool alwaysTakeLastBarAsLive,
            CancellationToken cancellationToken)
        {
            var factory = new GetHistoryBarsPromiseFactoryWrapper<TrendBar>(() =>
                new GetRangeBarsHistoryPromise(symbolModel, _rangeFramePeriod, fromTimestamp, endTime, count,
                    _serverCommunicator, _protoRangeBarTranslator, cancellationToken, alwaysTakeLastBarAsLive).Begin());

            return new GetHistoryBarsExecutablePromiseWithRetry<TrendBar>(cancellationToken, factory, _retryScheduler)
                .Begin();
        }

        private static ChartSourcePromiseResult ToChartSourceResult(ChartSourceWithLiveDataPromiseResult<TrendBar> result)
        {
            return result is { Succeed: true }
                ? ChartSourcePromiseResult.CreateSuccess(result.Data, result.HasMoreData, result.LiveData)
                : ChartSourcePromiseResult.CreateFailed(result?.Error ?? ChartSourceErrorType.Unknown);
        }

        private void Publish(IAggregateResult aggregateResult)
        {
            OnLiveDataUpdated(aggregateResult.Result, aggregateResult.IsNewBar);
        }
    }
}
