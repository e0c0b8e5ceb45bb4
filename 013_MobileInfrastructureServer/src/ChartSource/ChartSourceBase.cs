/*
 * Keeps one symbol and frame period's chart series loaded and current. It seeds data from a cache,
 * runs an initial load through the subclass once the symbol repository is ready, pages older
 * history on demand and forwards live updates. Startup, readiness changes and go-to-date or cancel
 * requests all funnel into ReloadAsync, which resets state and cancels the previous token before
 * starting a new one. Callbacks compare against their own token, so a superseded load leaves state
 * alone. Subclasses supply loading and commands, and may resubscribe spot quotes and then
 * timestamps. Tokens count consumers, and revoking the last one raises TokensRevoked.
 */
using Core.Container;
using Core.Tools.Application;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.TrendBars;
using Mobile.Infrastructure.Server.ChartSource.Cache;
using Mobile.Infrastructure.Server.Symbol;

namespace Mobile.Infrastructure.Server.ChartSource
{
    public abstract class ChartSourceBase<TData> : IChartSource, IIsReadyChangedListener
        where TData : class, IChartSourceData
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger();

        private readonly IChartSourceCacheProvider _cacheProvider;
        private readonly IChartGoToDateTimeMediator _chartGoToDateTimeMediator;
        private readonly Func<IChartSource, IChartSourceToken> _chartSourceTokenFactory;
        private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
        private readonly IQuoteTimeStampSubscriptionManager _quoteTimeStampSubscriptionManager;
        private readonly ISpotQuoteSubscriptionManager _spotQuoteSubscriptionManager;
        private readonly ISymbolRepository _symbolRepository;

        /// <summary>
        /// Consumers of this source; a HashSet, so adding the same token twice counts it once.
        /// </summary>
        private readonly HashSet<IChartSourceToken> _tokens;

        /// <summary>
        /// Token of the current load, replaced on each reload and nulled on cancel or Dispose;
        /// LoadHistoryAsync refuses to run without a live one.
        /// </summary>
        private IPrivateCancellationToken _cancellationToken;
        private ChartSourceErrorType? _error;
        private bool _isInitialLoaded;
        private bool _isLoading;
        private ISubscription _spotQuoteSubscription;
        private IQuoteTimestampSubscriptionWithEvent _timeStampSubscription;

        protected ChartSourceBase(
            string symbolName,
            ChartFramePeriod framePeriod,
            TData internalData,
            IChartSourceCacheProvider cacheProvider,
            ISymbolRepository symbolRepository,
            Func<IChartSource, IChartSourceToken> chartSourceTokenFactory,
            ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager,
            IQuoteTimeStampSubscriptionManager quoteTimeStampSubscriptionManager,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            IChartGoToDateTimeMediator chartGoToDateTimeMediator)
        {
            _chartSourceTokenFactory = chartSourceTokenFactory;
            _spotQuoteSubscriptionManager = spotQuoteSubscriptionManager;
            _quoteTimeStampSubscriptionManager = quoteTimeStampSubscriptionManager;

            SymbolName = symbolName;
            FramePeriod = framePeriod;
            Data = internalData;
            _tokens = [];

            _cacheProvider = cacheProvider;
            _symbolRepository = symbolRepository;
            _privateCancellationTokenFactory = privateCancellationTokenFactory;
            _chartGoToDateTimeMediator = chartGoToDateTimeMediator;

            // These handlers hold a reference to this instance in the mediator's events until
            // Dispose removes them.
            _chartGoToDateTimeMediator.HistoryLoadForDateTimeRequested +=
                ChartGoToDateTimeMediatorOnPendingRequested;
            _chartGoToDateTimeMediator.LoadingCancelRequested += ChartGoToDateTimeMediatorOnLoadingCancelRequested;
        }

        public event Action IsLoadingChanged;
        public event Action InitialLoaded;
        public event Action ErrorHandled;
        public event Action<int> HistoryLoaded;
        public event Action<int, bool> LiveDataUpdated;

        public event Action<IChartSource> TokensRevoked;

        /// <summary>
        /// Gate for both reloads and history paging; subclasses may override it to add conditions.
        /// </summary>
        protected virtual bool IsReadyToLoad => _symbolRepository.IsReady;

        public abstract void InvokeCommand(IChartSourceCommand command);
        protected abstract Task<ChartSourcePromiseResult> OnInitialLoad(ISymbol symbolModel, CancellationToken cancellationToken, DateTime? customStartDateTime = null);
        protected abstract IPromise<ChartSourcePromiseResult> OnHistoryLoad(ISymbol symbolModel, CancellationToken cancellationToken);

        protected abstract void OnLiveDataUpdate(bool isNewBar);

        protected TData Data { get; }
        public string SymbolName { get; }
        public ChartFramePeriod FramePeriod { get; }

        public bool IsLoading
        {
            get => _isLoading;
            // Raises IsLoadingChanged only when the value actually changes.
            protected set
            {
                if (_isLoading == value)
                {
                    return;
                }

                _isLoading = value;
                IsLoadingChanged.Raise();
            }
        }

        public bool IsInitialLoaded
        {
            get => _isInitialLoaded;
            // Only a false-to-true transition raises InitialLoaded; resetting to false during a
            // reload is silent.
            protected set
            {
                if (_isInitialLoaded == value)
                {
                    return;
                }

                _isInitialLoaded = value;

                if (_isInitialLoaded)
                {
                    InitialLoaded.Raise();
                }
            }
        }

        public ChartSourceErrorType? Error
        {
            get => _error;
            // ErrorHandled fires only when a new non-null error is set; clearing to null is
            // silent.
            protected set
            {
                if (_error == value)
                {
                    return;
                }

                _error = value;

                if (_error != null)
                {
                    ErrorHandled.Raise();
                }
            }
        }

        /// <summary>
        /// True when the last initial or history load added at least one item; a history page that
        /// inserts 0 stops further paging.
        /// </summary>
        public bool HasMoreHistory { get; private set; }

        public int Count => Data.Count;

        /// <summary>
        /// The cached series is shown before any network load; the reload is started without
        /// awaiting, so Initialize returns while it runs.
        /// </summary>
        public virtual async Task Initialize()
        {
            TData dataCache = await _cacheProvider.LoadCacheAsync<TData>(SymbolName, FramePeriod);
            if (dataCache != null)
            {
                // Cached data replaces whatever Data held rather than merging with it.
                Data.Clear();
                Data.AddRange(dataCache);
            }

            _ = ReloadAsync();
            _symbolRepository.IsReadyChangedEvent.AddListener(this, true);
        }

        /// <summary>
        /// Fire-and-forget despite the name; each guard below is listed in the skip log so a
        /// refused request can be diagnosed.
        /// </summary>
        public void LoadHistoryAsync()
        {
            if (IsLoading || !IsInitialLoaded || !IsReadyToLoad || !HasMoreHistory ||
                Error != null || _cancellationToken is null or { IsCanceled: true })
            {
                _logger.Info($"{nameof(LoadHistoryAsync)}|Skipped for {SymbolName}:{FramePeriod.ToNameForLogs()}: IsLoading={IsLoading}, IsInitialLoaded={IsInitialLoaded}, IsReadyToLoad={IsReadyToLoad}, HasMoreHistory={HasMoreHistory}, Error={Error}, CancellationToken is null={_cancellationToken == null}, CancellationToken is canceled={_cancellationToken?.IsCanceled ?? false}");
                return;
            }

            // Set before the request, so a second call during the fetch is rejected by the
            // IsLoading guard.
            IsLoading = true;
            // A disabled symbol becomes an UnsupportedOperation failure and a repository error
            // becomes a failed result, so both end in OnFailure.
            _symbolRepository
                .GetSymbolModelByName(SymbolName, _cancellationToken.PublicToken)
                .ContinueWith(success => success.SymbolModel.NotNull().IsEnabled
                        ? OnHistoryLoad(success.SymbolModel.NotNull(), _cancellationToken.SystemThreadingToken)
                        : Promise.WithResult(ChartSourcePromiseResult.CreateFailed(ChartSourceErrorType.UnsupportedOperation)),
                    error => ChartSourcePromiseResult.CreateFailed(error.Error))
                .OnSuccess(ok =>
                    {
                        // InsertRange returns how many items were added; for example 0 means the
                        // server had no older bars.
                        int finished = Data.InsertRange(ok.LoadedData!.NotNull());
                        HasMoreHistory = finished > 0;
                        HistoryLoaded.Raise(finished);
                        IsLoading = false;
                    })
                .OnFailure(error =>
                    {
                        // A set Error blocks further history requests until the next reload clears
                        // it.
                        Error = error.Error!.GetValueOrDefault();
                        _logger.Info($"{nameof(LoadHistoryAsync)}|Failed for {SymbolName}:{FramePeriod.ToNameForLogs()}. Error: {Error}");
                        IsLoading = false;
                    });
        }

        /// <summary>
        /// Any readiness change, in either direction, reloads; when not ready the reload only
        /// resets state and stops.
        /// </summary>
        void IIsReadyChangedListener.OnIsReadyChanged(IReadyStatusProvider sender)
        {
            _ = ReloadAsync();
        }

        private void ChartGoToDateTimeMediatorOnPendingRequested(DateTime startDateTime, string symbolName,
            ChartFramePeriod period)
        {
            // The mediator event reaches every source, so only the one matching both symbol and
            // period reloads from the requested date.
            if (SymbolName != symbolName || FramePeriod != period)
            {
                return;
            }

            _ = ReloadAsync(startDateTime);
        }

        private void ChartGoToDateTimeMediatorOnLoadingCancelRequested()
        {
            // Not filtered by symbol: every subscribed source reloads from its default start.
            _ = ReloadAsync();
        }

        private async Task ReloadAsync(DateTime? customStartTime = null)
        {
            // Runs before the readiness check, so even a skipped reload clears error, history and
            // initial-load state and cancels the old token.
            TryCancelLoading();

            if (!IsReadyToLoad)
            {
                _logger.Info($"{nameof(ReloadAsync)}|Skipped for {SymbolName}:{FramePeriod.ToNameForLogs()}. IsReadyToLoad={IsReadyToLoad}");
                return;
            }

            IsLoading = true;
            // The local is what the closure checks, so a later reload replacing the field cancels
            // this one without confusing the two.
            IPrivateCancellationToken cancellationToken = _privateCancellationTokenFactory.Create();
            _cancellationToken = cancellationToken;

            void InitialLoadFinished(ChartSourcePromiseResult result)
            {
                // A load superseded by a later reload or by Dispose leaves the state alone, but a
                // date jump still reports completion to the mediator.
                if (cancellationToken.IsCanceled)
                {
                    // The mediator is told a date jump finished even when that load was
                    // superseded, so it is never left waiting.
                    if (customStartTime.HasValue)
                    {
                        _chartGoToDateTimeMediator.NotifyFinishedLoading();
                    }

                    return;
                }

                // Only a default-start load writes the cache; data fetched for a date jump is not
                // cached.
                OnInitialLoaded(result, !customStartTime.HasValue);
                IsLoading = false;

                if (customStartTime.HasValue)
                {
                    _chartGoToDateTimeMediator.NotifyFinishedLoading();
                }
            }

            {
                GetSymbolModelPromiseResult result = await _symbolRepository.GetSymbolModelByName(SymbolName, cancellationToken.PublicToken);
                switch (result)
                {
                    case { Succeed: false }:
                        InitialLoadFinished(ChartSourcePromiseResult.CreateFailed(result.Error));
                        break;

                    case { Succeed: true, SymbolModel.IsEnabled: false }:
                        InitialLoadFinished(ChartSourcePromiseResult.CreateFailed(
                            ChartSourceErrorType.UnsupportedOperation));
                        break;

                    default:
                        // The source may be reloaded or disposed during this await;
                        // InitialLoadFinished checks the token afterwards.
                        ChartSourcePromiseResult loadResult = await OnInitialLoad(
                            result.SymbolModel.NotNull(),
                            cancellationToken.SystemThreadingToken,
                            customStartTime);

                        InitialLoadFinished(loadResult);
                        break;
                }
            }
        }

        protected IPromise<PromiseResult> UnsubscribeFromQuotesAndSubscribeAgain(ISymbol symbolModel,
            CancellationToken cancellationToken)
        {
            // The timestamp subscription is dropped first and only recreated after the new spot
            // subscription reports it is subscribed.
            _timeStampSubscription?.Unsubscribe();
            _timeStampSubscription = null;

            _spotQuoteSubscription?.Unsubscribe();
            _spotQuoteSubscription = _spotQuoteSubscriptionManager.SubscribeToSymbol(symbolModel);

            // Any failure or cancellation while waiting for the spot subscription is reported as
            // TimeOut.
            return _spotQuoteSubscription.SubscribedEvent
                .WithCancellation(cancellationToken)
                .ContinueWith(r => SubscribeToTimeStamps(symbolModel.Id, cancellationToken),
                    r => ChartSourcePromiseResult.CreateFailed(ChartSourceErrorType.TimeOut));
        }

        private IPromise<PromiseResult> SubscribeToTimeStamps(long symbolId, CancellationToken cancellationToken)
        {
            // Stored in a field so the next resubscribe or Dispose can unsubscribe it.
            _timeStampSubscription = _quoteTimeStampSubscriptionManager.Subscribe(symbolId);
            return _timeStampSubscription.SubscribedPromise.WithCancellation(cancellationToken);
        }

        private void TryCancelLoading()
        {
            Error = null;
            HasMoreHistory = false;
            IsInitialLoaded = false;
            // Set to IsReadyToLoad rather than false, so a ready source does not flicker IsLoading
            // off and on before ReloadAsync sets it true.
            IsLoading = IsReadyToLoad;

            TryCancelToken();
        }

        private void OnInitialLoaded(ChartSourcePromiseResult result, bool updateCache)
        {
            if (!result.Succeed)
            {
                // On failure Data is left unchanged, so cached bars remain visible alongside the
                // error.
                Error = result.Error.GetValueOrDefault();
                _logger.Info($"{nameof(OnInitialLoaded)}|Failed for {SymbolName}:{FramePeriod.ToNameForLogs()}. Error: {Error}");
                return;
            }

            if (result.LoadedData == null)
            {
                throw new InvalidOperationException("Success result always includes data");
            }

            if (updateCache)
            {
                _cacheProvider.UpdateCache(SymbolName, FramePeriod, result.LoadedData);
            }

            // The loaded set replaces the current data, including anything restored from the
            // cache.
            Data.Clear();
            int updated = Data.AddRange(result.LoadedData);

            HasMoreHistory = updated > 0;
            // Called while IsInitialLoaded is still false, so any RaiseLiveDataUpdated reached
            // from it is suppressed.
            OnLiveDataUpdate(false);
            IsInitialLoaded = true;

            if (result.LoadedData?.Count > 0 && result.LiveTrendBar != null)
            {
                _logger.Info($"{nameof(OnInitialLoaded)}|Loaded for {SymbolName}:{FramePeriod.ToNameForLogs()}. Count: {result.LoadedData.Count}, Last Data: {result.LoadedData.GetLastDataForLog()}, LiveTrendBar: {result.LiveTrendBar.FormatForDebug()}");
            }
            else
            {
                _logger.Info($"{nameof(OnInitialLoaded)}|Loaded empty: Loaded data" +
                             (result.LoadedData != null ? $".Count={result.LoadedData?.Count}" : " is null") +
                             $", LiveTrendBar" + (result.LiveTrendBar == null ? " is null" : $": {result.LiveTrendBar.FormatForDebug()}"));
            }

            // Runs last, after Data and IsInitialLoaded are final, so subclasses can build the
            // live bar on the new series.
            CreateLiveTrendbarAndApplyScheduledQuotes(result.LiveTrendBar);
        }

        protected virtual void CreateLiveTrendbarAndApplyScheduledQuotes(TrendBar resultLiveTrendBar)
        {
        }

        protected void OnLiveDataUpdated(TData liveData, bool isNewBar)
        {
            // An empty batch is ignored; otherwise it is appended to Data and the added count is
            // reported.
            if (liveData.Count == 0)
            {
                return;
            }

            RaiseLiveDataUpdated(Data.AddRange(liveData), isNewBar);
        }

        protected void RaiseLiveDataUpdated(int updatedCount, bool isNewBar)
        {
            // Before the initial load, data may still be appended but no event is raised.
            if (!IsInitialLoaded)
            {
                return;
            }

            LiveDataUpdated?.Invoke(updatedCount, isNewBar);
        }

        private void TryCancelToken()
        {
            if (_cancellationToken == null)
            {
                return;
            }

            // Nulling after cancel makes a later call a no-op and fails the token check in
            // LoadHistoryAsync.
            _cancellationToken.Cancel();
            _cancellationToken = null;
        }

        /// <summary>
        /// Cancelling the token last means an in-flight load finishing afterwards sees it cancelled
        /// and leaves state untouched.
        /// </summary>
        public virtual void Dispose()
        {
            _timeStampSubscription?.Unsubscribe();
            _timeStampSubscription = null;

            _spotQuoteSubscription?.Unsubscribe();
            _spotQuoteSubscription = null;

            _symbolRepository.IsReadyChangedEvent.RemoveListener(this);

            _chartGoToDateTimeMediator.HistoryLoadForDateTimeRequested -=
                ChartGoToDateTimeMediatorOnPendingRequested;
            _chartGoToDateTimeMediator.LoadingCancelRequested -= ChartGoToDateTimeMediatorOnLoadingCancelRequested;

            TryCancelToken();
        }

        public bool HasActiveTokens => _tokens.Count > 0;

        public IChartSourceToken CreateToken()
        {
            IChartSourceToken result = _chartSourceTokenFactory(this);

            _tokens.Add(result);

            return result;
        }

        public void RevokeToken(IChartSourceToken token)
        {
            _tokens.Remove(token);

            // Raised whenever the set is empty after removal, including when the token was never
            // present, so a repeated revoke raises again.
            if (_tokens.Count == 0)
            {
                TokensRevoked?.Invoke(this);
            }
        }
    }
}
