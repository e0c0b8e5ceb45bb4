/*
 * Keeps one sentiment object per symbol and counts its subscribers. The first subscriber triggers
 * a subscribe request on the CId connection. When the count returns to zero, a timer is created,
 * and its tick later sends the unsubscribe request. A Subscribe that arrives while that timer is
 * pending cancels it, so an unsubscribe followed quickly by a resubscribe sends nothing to the
 * server. Incoming sentiment events update the stored objects in place. On disconnect, pending
 * timers are dropped and all sentiments are marked obsolete; on reconnect, every symbol with a
 * positive count is subscribed again.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Sentiments;
using Mobile.Domain.Symbols.Quotes;
using static Core.Container.InstanceKind;
using ExportAttribute = Core.Container.ExportAttribute;

namespace Mobile.Infrastructure.Server.Connection.CId.Sentiment
{
    [Export(PerDependency, typeof(ILiveSentimentRepository))]
    public class LiveSentimentRepository : ILiveSentimentRepository
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(LiveSentimentRepository));
        
        private readonly ICIdCommunicator _icIdMainConnectionManager;
        private readonly IUnsubscribeTimerFactory _unsubscribeTimerFactory;
        /// <summary>
        /// Entries are added on first lookup or first event and never removed here, so an
        /// ISymbolSentiment handed to a caller keeps receiving updates for the life of the
        /// repository.
        /// </summary>
        private readonly Dictionary<string, SymbolSentiment> _allSentiments = new Dictionary<string, SymbolSentiment>();
        /// <summary>
        /// Symbols whose count has reached zero and whose unsubscribe request waits on a timer;
        /// presence here is what lets Subscribe cancel instead of re-sending.
        /// </summary>
        private readonly Dictionary<string, IUnsubscribeTimer<string>> _pendingUnsubscriptions = new Dictionary<string, IUnsubscribeTimer<string>>();
        /// <summary>
        /// Entries are not deleted when the count drops to zero, so a zero entry means "known but
        /// unsubscribed" and is skipped on reconnect.
        /// </summary>
        private readonly Dictionary<string, int> _subscriptionCounters = new Dictionary<string, int>();

        public LiveSentimentRepository(ICIdCommunicator icIdMainConnectionManager, IUnsubscribeTimerFactory unsubscribeTimerFactory)
        {
            _icIdMainConnectionManager = icIdMainConnectionManager;
            _unsubscribeTimerFactory = unsubscribeTimerFactory;
            // Ready and NotReady together drive the resubscribe-on-reconnect and
            // obsolete-on-disconnect behaviour; the callback routes every sentiment event to
            // OnSentimentEvent.
            _icIdMainConnectionManager.Ready += OnOnIcIdMainConnectionManagerReady;
            _icIdMainConnectionManager.RegisterCallback<ProtoCHMarketSentimentEvent>(OnSentimentEvent);
            _icIdMainConnectionManager.NotReady += OnOnIcIdMainConnectionManagerNotReady;
        }

        public ISymbolSentiment GetSentiment(string symbolName)
        {
            return GetOrCreateSentiment(symbolName);
        }

        public void Subscribe(string symbolName)
        {
            // Covers both an unknown symbol and one whose count fell back to zero. For example,
            // Subscribe, Unsubscribe, then Subscribe before the timer ticks takes the count 1→0→1
            // and cancels the timer without sending a second request.
            if (!_subscriptionCounters.TryGetValue(symbolName, out var subscriptionCounter) || subscriptionCounter == 0)
            {
                _subscriptionCounters[symbolName] = 1;

                if (_pendingUnsubscriptions.ContainsKey(symbolName))
                {
                    var unsubscribeTimer = _pendingUnsubscriptions[symbolName];
                    // The handler is detached before stopping, so a late tick cannot send an
                    // unsubscribe for a symbol that now has a subscriber again.
                    unsubscribeTimer.Tick -= OnUnsubscribeTimerTick;
                    unsubscribeTimer.Stop();
                    _pendingUnsubscriptions.Remove(symbolName);
                }
                else if (_icIdMainConnectionManager.IsReady)
                {
                    SendSubscribeRequest(symbolName);
                }
            }
            else
            {
                _subscriptionCounters[symbolName] = subscriptionCounter + 1;
            }
        }

        public void Unsubscribe(string symbolName)
        {
            // An Unsubscribe without any prior Subscribe is only logged; counts are left
            // untouched.
            if (!_subscriptionCounters.ContainsKey(symbolName))
            {
                _logger.Info($"Unsubscribing from sentiment for symbol that was not subscribed. Symbol: {symbolName}.");
                _logger.DevError("Unsubscribing from sentiment for symbol that was not subscribed.");
                return;
            }

            _subscriptionCounters[symbolName] -= 1;

            // Only the transition to zero creates a timer. Two Subscribes followed by two
            // Unsubscribes go 2→1→0, and only the second Unsubscribe schedules one.
            if (_subscriptionCounters[symbolName] == 0 && !_pendingUnsubscriptions.ContainsKey(symbolName))
            {
                var ticker = _unsubscribeTimerFactory.Create<string>(symbolName);
                ticker.Tick += OnUnsubscribeTimerTick;
                _pendingUnsubscriptions.Add(symbolName, ticker);
                
            }
        }

        private void OnOnIcIdMainConnectionManagerNotReady()
        {
            // The timers are stopped without sending unsubscribe requests. Their counts stay at
            // zero, so those symbols are not resubscribed when the connection returns.
            ClearPendingUnsubscribptions();
            MarkStatementsAsObsolete();
        }

        private void MarkStatementsAsObsolete()
        {
            foreach (var sentiment in _allSentiments.Values)
            {
                // Existing objects are flagged rather than removed, so holders still reference the
                // same instance when fresh events arrive after reconnect.
                sentiment.MarkAsObsolete();
            }
        }

        private void ClearPendingUnsubscribptions()
        {
            // A copy of the values is iterated so that the dictionary is cleared only after every
            // timer has been stopped.
            foreach (IUnsubscribeTimer<string> unsubscribeTimer in _pendingUnsubscriptions.Values.ToArray())
            {
                unsubscribeTimer.Stop();
            }
            _pendingUnsubscriptions.Clear();
        }

        private void OnOnIcIdMainConnectionManagerReady()
        {
            // The symbol list is taken as an array before any request is sent.
            string[] symbolsWhichShouldBeSubscribed = _subscriptionCounters.Where(kvp => kvp.Value >= 1).Select(kvp => kvp.Key).ToArray();
            
            foreach (string symbol in symbolsWhichShouldBeSubscribed)
            {
                SendSubscribeRequest(symbol);
            }
        }

        private void OnSentimentEvent(ProtoCHMarketSentimentEvent proto, string cmdId)
        {
            // An event for a symbol nobody asked about still creates and stores a sentiment
            // object.
            var symbolSentiment = GetOrCreateSentiment(proto.SymbolName);
            // The server value is treated as a 0–1 fraction and the sell side as its complement in
            // percent. For example, 0.63 gives buy 63 and sell 37.
            var buySentiment = (decimal) proto.BuySentiment * 100;
            var sellSentiment = 100 - buySentiment;
            symbolSentiment.Update(buySentiment, sellSentiment);
        }

        private SymbolSentiment GetOrCreateSentiment(string symbolName)
        {
            if (!_allSentiments.TryGetValue(symbolName, out SymbolSentiment sentiment))
            {
                sentiment = new SymbolSentiment();
                _allSentiments.Add(symbolName, sentiment);
            }

            return sentiment;
        }

        private void SendSubscribeRequest(string symbolName)
        {
            var proto = new ProtoCHSubscribeMarketSentimentReq
            {
                SymbolName = symbolName
            };

            _icIdMainConnectionManager.SendRequest(proto);
        }

        private void SendUnsubscribeRequest(string symbolName)
        {
            var proto = new ProtoCHUnsubscribeMarketSentimentReq()
            {
                SymbolName = symbolName
            };
            _icIdMainConnectionManager.SendRequest(proto);
        }

        private void OnUnsubscribeTimerTick(string symbolName)
        {
            // While disconnected, no request is sent, but the pending entry is still removed so a
            // later Subscribe sends a fresh subscribe request.
            if (_icIdMainConnectionManager.IsReady)
            {
                SendUnsubscribeRequest(symbolName);
            }
            _pendingUnsubscriptions.Remove(symbolName);
        }
    }
}
