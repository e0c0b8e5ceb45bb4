/*
 * Manages spot quote subscriptions with the server and turns incoming spot events into quotes.
 * Subscribe drops archived symbols after an asynchronous repository lookup and skips ids already
 * marked subscribed. It then sends one subscribe request, and on success marks the ids subscribed
 * and raises SubscribedTo. Unsubscribe marks ids unsubscribed at once and raises
 * BeforeUnsubscribingFrom, but raises UnsubscribedFrom only after the server confirms. Ids cached
 * for the auth token response are confirmed from that response instead. Each accepted spot event
 * is translated and raised on the receiving thread, then signalled without the quote through the
 * UI dispatcher.
 */
namespace Mobile.Infrastructure.Server.Symbol;

using System;
using System.Linq;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Application.Configuration;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Domain.Application.Ready;
using Domain.Connection;
using Domain.Performance.Trackers;
using Domain.Promises;
using Domain.Promises.Requests;
using Domain.Symbols.Quotes;
using Mobile.Domain.Extensions;
using Mobile.Domain.Parameters;
using Mobile.Domain.Symbols;
using Quotes;
using Server.Connection.Server;

[Export(typeof (ISpotQuoteSubscriptionClient), typeof (ISpotQuoteReceiveClient))]
public class SpotQuoteClient : ISpotQuoteSubscriptionClient, ISpotQuoteReceiveClient, IDisposable {
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof (SpotQuoteClient));
	/// <summary>
	/// Holds the ids that the auth token response confirms as subscribed; it is emptied once they
	/// are handled.
	/// </summary>
	private readonly IAuthRequestSubscribedToSymbolsCache _authRequestSubscribedToSymbolsCache;
	private readonly Lazy<IBrokerConfigurationRepository> _brokerConfigurationRepositoryLazy;
	private readonly Lazy<IServerCommunicator> _communicatorLazy;
	/// <summary>
	/// The changer writes and the provider below reads the per-symbol subscribed flag that decides
	/// which ids a subscribe request skips.
	/// </summary>
	private readonly Lazy<IIsSymbolSubscribedChanger> _isSymbolSubscribedChangerLazy;
	private readonly Lazy<IIsSymbolSubscribedProvider> _isSymbolSubscribedProviderLazy;

	private readonly IProtoSpotEventToSpotQuoteTranslator _protoSpotEventToSpotQuoteTranslator;
	private readonly Lazy<IServerAuthTimeMeasurementTracker> _serverAuthTimeMeasurementTrackerLazy;
	private readonly IShowDevelopmentFeatures _showDevelopmentFeatures;
	private readonly Lazy<ISymbolRepository> _symbolRepositoryLazy;
	private readonly IUIThreadDispatcher _uiThreadDispatcher;

	public SpotQuoteClient(
	                       Lazy<IServerCommunicator> communicatorLazy,
	                       IProtoSpotEventToSpotQuoteTranslator protoSpotEventToSpotQuoteTranslator,
	                       Lazy<IBrokerConfigurationRepository> brokerConfigurationRepositoryLazy,
	                       Lazy<IIsSymbolSubscribedChanger> isSymbolSubscribedChangerLazy,
	                       IAuthRequestSubscribedToSymbolsCache authRequestSubscribedToSymbolsCache,
	                       IUIThreadDispatcher uiThreadDispatcher,
	                       IMainThreadDispatcher mainThreadDispatcher,
	                       IShowDevelopmentFeatures showDevelopmentFeatures,
	                       Lazy<IIsSymbolSubscribedProvider> isSymbolSubscribedProviderLazy,
	                       Lazy<ISymbolRepository> symbolRepositoryLazy,
	                       Lazy<IServerAuthTimeMeasurementTracker> serverAuthTimeMeasurementTrackerLazy) {
		_communicatorLazy = communicatorLazy;
		_protoSpotEventToSpotQuoteTranslator = protoSpotEventToSpotQuoteTranslator;
		_brokerConfigurationRepositoryLazy = brokerConfigurationRepositoryLazy;
		_isSymbolSubscribedChangerLazy = isSymbolSubscribedChangerLazy;
		_isSymbolSubscribedProviderLazy = isSymbolSubscribedProviderLazy;
		_authRequestSubscribedToSymbolsCache = authRequestSubscribedToSymbolsCache;
		_uiThreadDispatcher = uiThreadDispatcher;
		_showDevelopmentFeatures = showDevelopmentFeatures;
		_symbolRepositoryLazy = symbolRepositoryLazy;
		_serverAuthTimeMeasurementTrackerLazy = serverAuthTimeMeasurementTrackerLazy;
		// Registration runs now if possible or is scheduled on the main thread, so events may not
		// reach this instance yet when the constructor returns.
		mainThreadDispatcher.TryExecuteSyncOrSchedule(() => {
			_communicatorLazy.Value.RegisterCallback<ProtoSpotEvent>(ProtoQuoteEventReceived);
			_communicatorLazy.Value.RegisterCallback<ProtoCSv1TraderAuthTokenRes>(OnProtoCSv1TraderAuthTokenResReceived);
		}, nameof (SpotQuoteClient) + ".Ctor");
	}

	/// <summary>
	/// Set by the first spot event that passes the tickbar check; nothing shown here resets it.
	/// </summary>
	public bool WasFirstQuoteReceived { get; private set; }

	public event Action<ISpotQuote>? QuoteReceived;
	/// <summary>
	/// Carries no quote: it only signals on the UI thread, once per accepted spot event, that a
	/// quote has arrived.
	/// </summary>
	public event Action? UIThreadQuoteReceived;

	/// <summary>
	/// BeforeUnsubscribingFrom fires before the request is sent; UnsubscribedFrom fires only if the
	/// server reports success.
	/// </summary>
	public event Action<long[]>? BeforeUnsubscribingFrom;
	public event Action<long[]>? UnsubscribedFrom;

	public event Action<long[]>? SubscribedTo;

	/// <summary>
	/// Ignored while the communicator is not ready or for an empty array; nothing is queued for a
	/// later retry.
	/// </summary>
	public void Subscribe(long[] symbols) {
		if ( !_communicatorLazy.Value.IsReady ) {
			return;
		}

		if ( symbols.IsEmpty() ) {
			return;
		}

		InternalSubscribeExcludingArchived(symbols);
	}

	public void Unsubscribe(long[] symbols) {
		if ( !_communicatorLazy.Value.IsReady ) {
			return;
		}

		if ( symbols.IsEmpty() ) {
			return;
		}

		InternalUnsubscribe(symbols);
	}

	/// <summary>
	/// Confirms the cached ids minus those the server reports as not found, then empties the cache
	/// and raises SubscribedTo with what is left.
	/// </summary>
	private void OnProtoCSv1TraderAuthTokenResReceived(ProtoCSv1TraderAuthTokenRes proto, string cmdId) {
		if ( !_authRequestSubscribedToSymbolsCache.HasSymbols ) {
			return;
		}

		long[] subscribedSymbols = _authRequestSubscribedToSymbolsCache.Symbols;

		if ( !proto.NotFoundSymbolId.IsNullOrEmpty() ) {
			// Example: cached {1, 2, 3} and NotFoundSymbolId {2} give {1, 3}. Except also drops
			// duplicate ids.
			subscribedSymbols = subscribedSymbols.Except(proto.NotFoundSymbolId).ToArray();
		}

		_isSymbolSubscribedChangerLazy.Value.MarkAsSubscribed(subscribedSymbols);
		_authRequestSubscribedToSymbolsCache.ClearCache();
		SubscribedTo.Raise(subscribedSymbols);
	}

	private void InternalUnsubscribe(long[] symbols) {
		var req = new ProtoUnsubscribeSpotQuotesReq() {
			SymbolId = symbols.ToArray(),
		};

		// The flag is cleared before the request is sent, and nothing here marks the ids
		// subscribed again if the request fails.
		_isSymbolSubscribedChangerLazy.Value.MarkAsUnsubscribed(symbols);

		BeforeUnsubscribingFrom.Raise(symbols);

		_communicatorLazy.Value.SendRequest(req).OnComplete(args => OnUnsubscribed(symbols, args));
	}

	private void OnUnsubscribed(long[] symbols, IResultWithResponse args) {
		if ( !args.Succeed ) {
			return;
		}

		UnsubscribedFrom.Raise(symbols);
	}

	/// <summary>
	/// Only ids the lookup returns a non-archived model for go on. If all are archived, an empty
	/// array reaches InternalSubscribe, which raises SubscribedTo with no ids.
	/// </summary>
	private void InternalSubscribeExcludingArchived(long[] symbols) {
		_symbolRepositoryLazy.Value
						 .GetSeveralSymbolModelsByIds(symbols, PublicCancellationToken.None)
						 .OnCompleted(result => {
							 long[] symbolsExcludedArchived = result.SymbolModels
																.Where(s => !s.IsArchived)
																.Select(s => s.Id)
																.ToArray();
							 InternalSubscribe(symbolsExcludedArchived);
						 });
	}

	private void InternalSubscribe(long[] symbols) {
		// Ids already marked subscribed are not sent again. A call where every id is already
		// subscribed sends nothing and confirms them at once, as a sent request confirms them too.
		long[] notSentToServerSymbols = symbols.Where(s => !_isSymbolSubscribedProviderLazy.Value.IsSubscribed(s)).ToArray();

		if ( notSentToServerSymbols.Length == 0 ) {
			SubscribedTo.Raise(symbols);
			return;
		}

		// Checked again because this runs after the asynchronous lookup, and readiness may have
		// changed meanwhile; the ids are then dropped with a log line.
		if ( !_communicatorLazy.Value.IsReady ) {
			_logger.Info("Communicator is not ready.");

			return;
		}

		var req = new ProtoSubscribeSpotQuotesReq() {
			SymbolId = notSentToServerSymbols,
		};

		// Stale quote filtering is requested only when the current broker configuration has
		// IsSqaEnabled set.
		if ( _brokerConfigurationRepositoryLazy.Value.CurrentBrokerConfiguration.IsSqaEnabled ) {
			req.EnableStaleQuotesFiltering = true;
		}

		// The completion gets the full input, not just the sent ids. For input {4, 5} with 4
		// already subscribed, only 5 is sent, and on success both 4 and 5 are marked and raised.
		_communicatorLazy.Value.SendRequest(req).OnComplete(args => OnSubscribed(symbols, args));
	}

	private void OnSubscribed(long[] symbols, IResultWithResponse args) {
		if ( !args.Succeed ) {
			return;
		}

		_isSymbolSubscribedChangerLazy.Value.MarkAsSubscribed(symbols);

		SubscribedTo.Raise(symbols);
	}

	private void ProtoQuoteEventReceived(
	                                     ProtoSpotEvent protoQuoteEvent,
	                                     string cmdId) {
		// Events with a non-empty Tickbar stop here; only events without one become quotes. The
		// log line appears only when test tools are shown.
		if ( !protoQuoteEvent.Tickbar.IsNullOrEmpty() ) {
			if ( _showDevelopmentFeatures.ShowTestTools ) {
				_logger.Info($"Ignoring spot event without tickbar for symbol {protoQuoteEvent.SymbolId}");
			}

			return;
		}

		WasFirstQuoteReceived = true;
		_serverAuthTimeMeasurementTrackerLazy.Value.MarkQuoteReceived();

		ISpotQuote spotQuote = _protoSpotEventToSpotQuoteTranslator.Translate(protoQuoteEvent);

		// QuoteReceived handlers run synchronously on the delivering thread, before the UI
		// notification is queued.
		QuoteReceived.Raise(spotQuote);

		_uiThreadDispatcher.ExecuteAsync(() => UIThreadQuoteReceived.Raise(),
		nameof (SpotQuoteClient) + "." + nameof (ProtoQuoteEventReceived));
	}

	/// <summary>
	/// Removes the two callbacks the constructor registered.
	/// </summary>
	public void Dispose() {
		_communicatorLazy.Value.UnregisterCallback<ProtoSpotEvent>(ProtoQuoteEventReceived);
		_communicatorLazy.Value.UnregisterCallback<ProtoCSv1TraderAuthTokenRes>(OnProtoCSv1TraderAuthTokenResReceived);
	}
}
