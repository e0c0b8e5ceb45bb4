/*
 * Caches expected-margin promises per symbol and per size. New lookups are batched and sent to the
 * calculation service through a deferred event created with a 0.5-second delay. A lookup
 * normalizes its amount and returns the cached promise for that symbol, kind and amount. If there
 * is none, it creates a promise and stores it both in the cache and in a pending map. When the
 * deferred event fires, each symbol's pending stakes and volumes are sent, the results complete
 * the promises, and the pending map is cleared. Cache entries are dropped on symbol changes,
 * filled deals, leverage or account changes, or a not-ready status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Timers;
using Core.Tools.Timers.DeferredEvent;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Promises;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade;
using Mobile.Domain.User;

namespace Mobile.Infrastructure.Margin
{
    [Export(typeof(IExpectedMarginRepository))]
    public class ExpectedMarginRepository : ReadyStatusWrapper, IExpectedMarginRepository
    {
        private readonly IServerCommunicator _communicator;
        private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
        private readonly IDeferredEvent _deferredEvent;
        private readonly IExpectedMarginCalculationService _expectedMarginCalculationService;
        private readonly ISymbolRepository _symbolRepository;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
        /// <summary>
        /// Keyed by symbol Id; keeps every promise handed out, completed or pending, until an
        /// invalidation removes it.
        /// </summary>
        private readonly Dictionary<long, RequestMaps> _symbolExpectedMarginsMap = new Dictionary<long, RequestMaps>();
        /// <summary>
        /// Holds only the amounts created since the last send; it shares ResponsePerSize objects
        /// with the cache map.
        /// </summary>
        private readonly Dictionary<long, RequestMaps> _symbolSizesReadyForRequestMap = new Dictionary<long, RequestMaps>();

        public ExpectedMarginRepository(IServerCommunicator communicator, ICurrentTraderAccountProvider currentTraderAccountProvider, ITradingAccountInfoRepository tradingAccountInfoRepository,
                                        IDeferredEventsFactory deferredEventsFactory, IExpectedMarginCalculationService expectedMarginCalculationService, ISymbolRepository symbolRepository)
            : base(communicator, symbolRepository, tradingAccountInfoRepository)
        {
            _expectedMarginCalculationService = expectedMarginCalculationService;
            _deferredEvent = deferredEventsFactory.Create(0.5.Seconds(), DeferredPriority.Normal);
            _deferredEvent.Raised += OnDeferredEventRaised;

            _communicator = communicator;
            _currentTraderAccountProvider = currentTraderAccountProvider;
            _symbolRepository = symbolRepository;
            _tradingAccountInfoRepository = tradingAccountInfoRepository;

            _currentTraderAccountProvider.CurrentTraderAccountChanged += OnTraderAccountChanged;
            // TradingAccountInfo must already be set when this class is constructed, because its
            // event is subscribed here.
            _tradingAccountInfoRepository.TradingAccountInfo.LeverageChanged += OnTradingAccountInfoLeverageChanged;

            _communicator.RegisterCallback<ProtoSymbolHasChangesEvent>(OnSymbolHasChangedEvent);
            _communicator.RegisterCallback<ProtoExecutionEvent>(OnProtoExecutionEvent);
        }

        public IPromise<GetExpectedMarginResult> GetExpectedMarginAsync(ISymbol symbol, Size size)
        {
            // A volume at or above MaxProtoMoney fails at once with an already completed promise
            // and never enters the cache.
            if (size.Volume >= ProtoMoneyToLongExtensions.MaxProtoMoney)
            {
                var result = Promise.WithResult(GetExpectedMarginResult.CreateFailure());
                return result;
            }
            return GetExpectedMarginAsync(size, symbol.Id);
        }

        public event Action ExpectedMarginsChanged;

        private void UpdateState()
        {
            // Only a not-ready state clears the cache, and no ExpectedMarginsChanged is raised on
            // this path.
            if (!IsReady)
            {
                ClearCache();
            }
        }

        protected override void OnBeforeIsReadyChangedRaised()
        {
            UpdateState();
        }

        private void OnProtoExecutionEvent(ProtoExecutionEvent protoExecutionEvent, string cmdId)
        {
            var deal = protoExecutionEvent.Deal;
            // Only filled deals invalidate. The symbol is fetched by Id, and its cache entry is
            // removed when that lookup succeeds.
            if (deal?.DealStatus == ProtoDealStatus.Filled)
            {
                _symbolRepository.GetSymbolModelById(protoExecutionEvent.Deal.SymbolId, PublicCancellationToken.None)
                                 .OnSuccess(r => RemoveSymbolFromMap(r.SymbolModel.NotNull()));
            }
        }

        private void OnSymbolHasChangedEvent(ProtoSymbolHasChangesEvent protoSymbolHasChangesEvent, string cmdId)
        {
            // The event can name several symbols; each removal that finds an entry raises
            // ExpectedMarginsChanged on its own.
            _symbolRepository.GetSeveralSymbolModelsByIds(protoSymbolHasChangesEvent.SymbolId, PublicCancellationToken.None).OnSuccess(r => r.SymbolModels.ForEach(RemoveSymbolFromMap));
        }

        private void RemoveSymbolFromMap(ISymbol symbol)
        {
            // Removes only the cache entry, not the symbol's pending amounts; a later request for
            // the same amount creates a new promise.
            if (_symbolExpectedMarginsMap.Remove(symbol.Id))
            {
                ExpectedMarginsChanged.Raise();
            }
        }

        private void OnTradingAccountInfoLeverageChanged(decimal leverage)
        {
            if (ClearCache())
            {
                ExpectedMarginsChanged.Raise();
            }
        }

        private void OnTraderAccountChanged()
        {
            if (ClearCache())
            {
                ExpectedMarginsChanged.Raise();
            }
        }

        private IPromise<GetExpectedMarginResult> GetExpectedMarginAsync(Size size, long symbolId)
        {
            var symbolExpectedMarginsMap = _symbolExpectedMarginsMap.GetOrCreateItem(symbolId);
            var symbolSizesReadyForRequestMap = _symbolSizesReadyForRequestMap.GetOrCreateItem(symbolId);
            // Stakes and volumes are kept in separate dictionaries, so the same number asked as a
            // stake and as a volume gets two entries.
            switch (size.Kind)
            {
                case DomainSizeKind.ByVolume:
                {
                    return CacheRequest(size.Volume, size, symbolExpectedMarginsMap.ByVolume, symbolSizesReadyForRequestMap.ByVolume);
                }
                case DomainSizeKind.ByStake:
                {
                    return CacheRequest(size.Stake, size, symbolExpectedMarginsMap.ByStake, symbolSizesReadyForRequestMap.ByStake);
                }
                default:
                {
                    // Any other size kind throws instead of returning a promise.
                    throw new ArgumentOutOfRangeException(nameof(size.Kind));
                }
            }
        }

        private bool ClearCache()
        {
            // The result tells callers whether anything was removed, so ExpectedMarginsChanged is
            // raised only when the cache actually changed; the pending map is left alone.
            if (_symbolExpectedMarginsMap.Count == 0)
            {
                return false;
            }
            _symbolExpectedMarginsMap.Clear();
            return true;
        }

        private IPromise<GetExpectedMarginResult> CacheRequest(decimal key, Size size, IDictionary<decimal, ResponsePerSize> sizeMap, IDictionary<decimal, ResponsePerSize> toSendSizeMap)
        {
            // Round-trips the amount through its proto money form, so two amounts that convert to
            // the same value share one entry and one promise.
            var normalizedKey = key.ToProtoMoney().ToMoneyFromCents();
            // A hit returns the existing promise, completed or still pending, so duplicate
            // requests send nothing new.
            if (sizeMap.TryGetValue(normalizedKey, out var responsePerSize))
            {
                return responsePerSize.Promise;
            }
            // The same ResponsePerSize goes into both maps, so completing it after the send also
            // completes the promise the cache hands out.
            responsePerSize = new ResponsePerSize(size, new Promise<GetExpectedMarginResult>());
            sizeMap[normalizedKey] = responsePerSize;
            toSendSizeMap[normalizedKey] = responsePerSize;
            // Arms the deferred send; OnDeferredEventRaised later sends everything collected in
            // the pending map.
            _deferredEvent.RaiseIfNeeded();
            return responsePerSize.Promise;
        }

        private void OnDeferredEventRaised()
        {
            foreach (var symbolId in _symbolSizesReadyForRequestMap.Keys)
            {
                // Captured per iteration, so the callbacks keep this symbol's inner dictionaries
                // after the outer map is cleared below.
                var marginCache = _symbolSizesReadyForRequestMap[symbolId];
                if (marginCache.ByStake.Keys.Count > 0)
                {
                    // Each kind is sent as one request listing all its pending amounts. On
                    // failure, every pending promise of that kind for the symbol completes with a
                    // failure result.
                    _expectedMarginCalculationService.CalculateByStakesAsync(marginCache.ByStake.Keys, symbolId)
                                                     .OnSuccess(r => OnSuccessCalculate(r, marginCache.ByStake))
                                                     .OnFailure(r => marginCache.ByStake.Values.ForEach(response => response.Promise.RaiseCompleted(GetExpectedMarginResult.CreateFailure())));
                }
                if (marginCache.ByVolume.Keys.Count > 0)
                {
                    _expectedMarginCalculationService.CalculateByVolumesAsync(marginCache.ByVolume.Keys, symbolId)
                                                     .OnSuccess(r => OnSuccessCalculate(r, marginCache.ByVolume))
                                                     .OnFailure(r => marginCache.ByVolume.Values.ForEach(response => response.Promise.RaiseCompleted(GetExpectedMarginResult.CreateFailure())));
                }
            }
            // Clears only the outer map; the inner dictionaries captured by the callbacks stay
            // intact.
            _symbolSizesReadyForRequestMap.Clear();
        }

        private static void OnSuccessCalculate(CalculateExpectedMarginsResult result, Dictionary<decimal, ResponsePerSize> promisesMap)
        {
            // Matching uses decimal equality, under which 2.0 and 2 count as the same amount. For
            // example, a request for {1, 2, 3} and a response of {1, 2, 4} completes 1 and 2,
            // ignores 4 and fails 3.
            var responseSet = result.ExpectedMargins.Select(em => em.VolumeOrStake).ToArray();
            var requestSet = promisesMap.Keys.ToArray();
            var excessKeys = responseSet.Except(requestSet);
            var excessRequestKeys = requestSet.Except(responseSet);
            // A mismatch is logged. Requested sizes missing from the response complete with a
            // failure result below, and extra sizes from the server are ignored.
            if (excessKeys.Any() || excessRequestKeys.Any())
            {
                // Any entry gives the kind, because each map holds a single kind and is non-empty
                // whenever a request was sent for it.
                var kind = promisesMap.Values.First().Size.Kind;
                LogError(result, promisesMap.Keys, kind);
            }
            foreach (var response in result.ExpectedMargins)
            {
                // A matching response completes with success, carrying the server's amount and its
                // buy and sell margins.
                if (promisesMap.TryGetValue(response.VolumeOrStake, out var responseData))
                {
                    responseData.Promise.RaiseCompleted(GetExpectedMarginResult.CreateSuccess(GetExpectedMargin(response, responseData.Size)));
                }
            }
            // Except is evaluated lazily, so this query runs again here over the same two arrays.
            foreach (var missingKey in excessRequestKeys)
            {
                promisesMap[missingKey].Promise.RaiseCompleted(GetExpectedMarginResult.CreateFailure());
            }
        }

        private static ExpectedMargin GetExpectedMargin(ExpectedMarginResponse response, Size size)
        {
            switch (size.Kind)
            {
                case DomainSizeKind.ByVolume:
                {
                    // Volumes are rebuilt with the lot size of the requested size; stakes need
                    // none.
                    return new ExpectedMargin(Size.FromVolume(response.VolumeOrStake, size.LotSize), response.BuyMargin, response.SellMargin);
                }
                case DomainSizeKind.ByStake:
                {
                    return new ExpectedMargin(Size.FromStake(response.VolumeOrStake), response.BuyMargin, response.SellMargin);
                }
                default:
                {
                    throw new ArgumentOutOfRangeException(nameof(size.Kind));
                }
            }
        }

        public override void Dispose()
        {
            // Removes every subscription and callback set up in the constructor before disposing
            // the deferred event and then the base class.
            _deferredEvent.Raised -= OnDeferredEventRaised;

            _currentTraderAccountProvider.CurrentTraderAccountChanged -= OnTraderAccountChanged;
            _tradingAccountInfoRepository.TradingAccountInfo.LeverageChanged -= OnTradingAccountInfoLeverageChanged;

            _communicator.UnregisterCallback<ProtoSymbolHasChangesEvent>(OnSymbolHasChangedEvent);
            _communicator.UnregisterCallback<ProtoExecutionEvent>(OnProtoExecutionEvent);

            _deferredEvent.Dispose();
            base.Dispose();
        }

        private static void LogError(CalculateExpectedMarginsResult result, ICollection<decimal> requestedVolumeOrStakes, DomainSizeKind kind)
        {
            // Each amount goes on its own tab-indented line, separated by CRLF.
            var serverKeys = string.Join("\r\n", result.ExpectedMargins.Select(response => $"\t{response.VolumeOrStake}"));
            var clientKeys = string.Join("\r\n", requestedVolumeOrStakes.Select(value => $"\t{value}"));
            _logger.Info($"Size kind: {kind}");
            _logger.Info("Server keys:\r\n" + serverKeys);
            _logger.Info("Client keys:\r\n" + clientKeys);
            _logger.Error("Server and client has different size sets");
        }

        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ExpectedMarginRepository");

        /// <summary>
        /// Ties one requested size to the single promise shared by every caller asking for that
        /// amount.
        /// </summary>
        private class ResponsePerSize
        {
            public readonly Promise<GetExpectedMarginResult> Promise;
            public readonly Size Size;

            public ResponsePerSize(Size size, Promise<GetExpectedMarginResult> promise)
            {
                this.Size = size;
                this.Promise = promise;
            }
        }

        /// <summary>
        /// Holds a symbol's stake and volume dictionaries; each is created on first access.
        /// </summary>
        private class RequestMaps
        {
            private Dictionary<decimal, ResponsePerSize> _byStake;
            private Dictionary<decimal, ResponsePerSize> _byVolume;
            public Dictionary<decimal, ResponsePerSize> ByVolume => _byVolume ?? (_byVolume = new Dictionary<decimal, ResponsePerSize>());
            public Dictionary<decimal, ResponsePerSize> ByStake => _byStake ?? (_byStake = new Dictionary<decimal, ResponsePerSize>());
        }
    }
}
