/*
 * Keeps a display state for each subscribed symbol: its name, its trading sessions in user time
 * and its schedule time zone. It follows the quote client's SubscribedTo and UnsubscribedFrom
 * events, loading each new symbol's model asynchronously from the repository. Ids that arrive
 * while the user time service or trading sessions calculator is not ready are held and replayed
 * once both are ready. When the repository stops being ready, pending loads are cancelled and all
 * tracked models are released. GetSubscribedSymbolStates exposes only symbols whose model has
 * loaded.
 */
namespace Mobile.Infrastructure.Server.Symbol;

using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Domain.Application.Ready;
using Domain.Extensions;
using Domain.Promises;
using Domain.Symbols;
using Domain.Symbols.Quotes;
using Domain.Symbols.TradingSessions;
using Domain.Time;
using Domain.User;
using Quotes;

[Export(typeof (ISubscribedSymbolStatesProvider))]
public sealed class SubscribedSymbolStatesProvider : ISubscribedSymbolStatesProvider, IDisposable {
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof (SubscribedSymbolStatesProvider));

	private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
	private readonly ISpotQuoteSubscriptionClient _spotQuoteSubscriptionClient;

	/// <summary>
	/// Keyed by symbol id. An id enters this map and the model map together, and only after its
	/// model has loaded.
	/// </summary>
	private readonly IDictionary<long, SymbolInfoState> _subscribedSymbols = new Dictionary<long, SymbolInfoState>();
	private readonly IDictionary<long, ISymbol> _symbolModelIdMap = new Dictionary<long, ISymbol>();
	private readonly ISymbolRepository _symbolRepository;
	private readonly ITradingSessionsCalculator _tradingSessionsCalculator;
	private readonly IUserTimeService _userTimeService;
	/// <summary>
	/// Ids reported subscribed while the user time service or the trading sessions calculator was
	/// not ready.
	/// </summary>
	private readonly List<long> _delayedSymbolIds = new();
	/// <summary>
	/// Cancels pending model loads. It is null while the repository is not ready and replaced with
	/// a fresh token when the repository becomes ready.
	/// </summary>
	private IPrivateCancellationToken? _privateCancellationToken;

	public SubscribedSymbolStatesProvider(
	                                      ISpotQuoteSubscriptionClient spotQuoteSubscriptionClient,
	                                      ISymbolRepository symbolRepository,
	                                      ITradingSessionsCalculator tradingSessionsCalculator,
	                                      IPrivateCancellationTokenFactory privateCancellationTokenFactory,
	                                      IUserTimeService userTimeService)
	{
		_spotQuoteSubscriptionClient = spotQuoteSubscriptionClient;
		_symbolRepository = symbolRepository;
		_tradingSessionsCalculator = tradingSessionsCalculator;
		_privateCancellationTokenFactory = privateCancellationTokenFactory;
		_userTimeService = userTimeService;

		_privateCancellationToken = _privateCancellationTokenFactory.Create();

		_symbolRepository.IsReadyChanged += OnSymbolRepositoryIsReadyChanged;
		_spotQuoteSubscriptionClient.UnsubscribedFrom += OnUnsubscribingFrom;
		_spotQuoteSubscriptionClient.SubscribedTo += OnSubscribedTo;

		_userTimeService.IsReadyChanged += OnUserTimeServiceIsReadyChanged;
		// Both readiness events go to one handler, which replays delayed ids only when both
		// services are ready.
		_tradingSessionsCalculator.IsReadyChanged += OnUserTimeServiceIsReadyChanged;
	}

	public IEnumerable<SymbolInfoState> GetSubscribedSymbolStates() => _subscribedSymbols.Values;

	/// <summary>
	/// On losing readiness, every tracked model is told its quotes are unsubscribed and both maps
	/// are emptied; delayed ids are kept.
	/// </summary>
	private void OnSymbolRepositoryIsReadyChanged() {
		if ( _symbolRepository.IsReady ) {
			_privateCancellationToken = _privateCancellationTokenFactory.Create();
			return;
		}

		_privateCancellationToken?.Cancel();
		_privateCancellationToken = null;

		_subscribedSymbols.Clear();
		_symbolModelIdMap
			.ForEach(pair => pair.Value.SetQuotesUnsubscribed());

		_symbolModelIdMap.Clear();
	}

	private void OnSubscribedTo(IEnumerable<long> symbolIds) {
		// Unlike the readiness check below, ids arriving while the repository is not ready are not
		// queued: they are logged and dropped.
		if ( _symbolRepository.IsNotReady() ) {
			_logger.Warn($"Symbol Ids: {symbolIds.JoinToString(", ")} will not be subscribed because {nameof (_symbolRepository)} is not ready");

			return;
		}

		if ( !_userTimeService.IsReady || !_tradingSessionsCalculator.IsReady ) {
			_delayedSymbolIds.AddRange(symbolIds);
			return;
		}

		// The filter runs before any load finishes, so an id repeated in one call starts a second
		// load; the model-map check in the callback keeps only the first result.
		foreach ( var symbolId in symbolIds.Where(symbolId => !_subscribedSymbols.ContainsKey(symbolId)) ) {
			_symbolRepository
				.GetSymbolModelById(symbolId, _privateCancellationToken.NotNull().PublicToken)
				.OnSuccess(r => {
					ISymbol symbol = r.SymbolModel.NotNull();

					// A later load for a tracked id adds nothing. If it returned a different model
					// instance, an error is logged and the tracked model is kept.
					if ( _symbolModelIdMap.TryGetValue(symbolId, out ISymbol? alreadySubscribedSymbol) ) {
						if ( !ReferenceEquals(alreadySubscribedSymbol, symbol) ) {
							_logger.Info($"[CTXM-5812] There are two different models for requested symbols id {symbolId}. "
							           + $"Old model: {alreadySubscribedSymbol.Name} [{alreadySubscribedSymbol.GetHashCode()}], UtcLastUpdateTime: {alreadySubscribedSymbol.UtcLastUpdateTime}; "
							           + $"Received model: {symbol} [{symbol?.GetHashCode()}], UtcLastUpdateTime: {symbol?.UtcLastUpdateTime}"
							);

							_logger.DevError($"[CTXM-5812] There are two different models for requested symbols");
						}

						return;
					}

					_subscribedSymbols.Add(symbolId, GetSymbolInfoState(symbol));
					_symbolModelIdMap.Add(symbolId, symbol);
				});
		}
	}

	/// <summary>
	/// Handles UnsubscribedFrom, which fires only after the server confirms. Each id leaves both
	/// maps and the delayed list, and a tracked model is told its quotes are unsubscribed.
	/// </summary>
	private void OnUnsubscribingFrom(IEnumerable<long> symbolIds) {
		foreach ( long symbolId in symbolIds ) {
			if ( _symbolModelIdMap.TryGetValue(symbolId, out ISymbol? symbol) ) {
				symbol.SetQuotesUnsubscribed();
			}

			_symbolModelIdMap.Remove(symbolId);
			_subscribedSymbols.Remove(symbolId);

			_delayedSymbolIds.Remove(symbolId);
		}
	}

	private SymbolInfoState GetSymbolInfoState(ISymbol symbol) =>
		new(
			symbol.Name,
			GetMarketSessions(symbol),
			symbol.ScheduleTimeZone
		);

	/// <summary>
	/// Empty when the calculator is not ready or the symbol has no trading intervals; otherwise one
	/// session per interval.
	/// </summary>
	private IEnumerable<MarketSession> GetMarketSessions(ISymbol symbol) {
		if ( !_tradingSessionsCalculator.IsReady ) {
			return Enumerable.Empty<MarketSession>();
		}

		return symbol
			.TradingIntervals
			?.Select(interval => ConvertToSession(symbol, interval))
		?? Enumerable.Empty<MarketSession>();
	}

	/// <summary>
	/// The calculator gives each interval's start and end, which are then converted to the user's
	/// time.
	/// </summary>
	private MarketSession ConvertToSession(ISymbol symbol, ISymbolTradingInterval interval) {
		IDateTimeWithTimeZoneInterval sessionInterval = _tradingSessionsCalculator.GetSymbolTradingIntervalDateTimes(symbol, interval);

		return new(
				_userTimeService.ConvertToUserTime(sessionInterval.StartTime),
				_userTimeService.ConvertToUserTime(sessionInterval.EndTime)
			);
	}

	private void OnUserTimeServiceIsReadyChanged() {
		if ( !_userTimeService.IsReady || !_tradingSessionsCalculator.IsReady ) {
			return;
		}

		// The list itself is passed; it is read synchronously before Clear, so its ids are
		// consumed even if the repository is not ready and they are only logged.
		OnSubscribedTo(_delayedSymbolIds);
		_delayedSymbolIds.Clear();
	}

	/// <summary>
	/// Unhooks every handler subscribed in the constructor and cancels pending loads.
	/// </summary>
	public void Dispose() {
		_symbolRepository.IsReadyChanged -= OnSymbolRepositoryIsReadyChanged;
		_spotQuoteSubscriptionClient.UnsubscribedFrom -= OnUnsubscribingFrom;
		_spotQuoteSubscriptionClient.SubscribedTo -= OnSubscribedTo;
		_userTimeService.IsReadyChanged -= OnUserTimeServiceIsReadyChanged;
		_tradingSessionsCalculator.IsReadyChanged -= OnUserTimeServiceIsReadyChanged;

		_privateCancellationToken?.Cancel();
	}
}
