/*
 * Every lookup answers first from two indexes of kept symbols, one by id and one by
 * case-insensitive name, and asks the server only for what is missing. The request goes through
 * Load, which sends it, hands the reply to TranslateAll to translate each proto symbol
 * asynchronously, stores each result through Keep, and then collects the answer. A session number
 * captured with each request stops translations that finish after a disconnect from refilling the
 * cleared indexes. Trading Central lookups queue callbacks until the alias repository is ready,
 * and the Ready subscription exists only while callbacks wait.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Aliases;
using Mobile.Domain.Symbols.Promises;
using Mobile.Infrastructure.Server.Symbol.Promises;

namespace Mobile.Infrastructure.Server.Repositories.Symbols
{
    /// <summary>
    /// The symbols of the current trading account. A symbol is asked from the trading server the
    /// first time it is looked up (by id, name or Autochartist alias; a Trading Central alias is
    /// first turned into a name through the alias list), translated into a domain symbol and kept,
    /// so every later lookup of it returns the same instance. A server symbol-changed event updates
    /// the kept symbol in place and raises SymbolsUpdated. Ready while the trading connection is
    /// ready; a lost connection forgets every symbol, since the next one may be another account.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ISymbolRepository))]
    public sealed class SymbolRepository : ReadyStatusProviderBase, ISymbolRepository, IDisposable
    {
        private readonly IServerCommunicator _serverCommunicator;
        /// <summary>
        /// Builds a promise that translates one proto symbol into a domain symbol. It serves both
        /// lookups and symbol-changed events.
        /// </summary>
        private readonly Func<ProtoSymbol, CancellationToken, ITranslateSymbolModelPromise> _translateSymbolPromiseFactory;
        /// <summary>
        /// Lazy, so the alias repository is only resolved when a Trading Central lookup needs it.
        /// </summary>
        private readonly Lazy<ILazySymbolAliasesRepository> _symbolAliasesRepository;
        private readonly Dictionary<long, ISymbol> _symbolsById = new Dictionary<long, ISymbol>();
        /// <summary>
        /// Case-insensitive, matching the OrdinalIgnoreCase de-duplication and comparison used by
        /// name lookups.
        /// </summary>
        private readonly Dictionary<string, ISymbol> _symbolsByName = new Dictionary<string, ISymbol>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Callbacks waiting for the alias repository. The list is non-empty exactly while
        /// OnSymbolAliasesReady is subscribed to its Ready event.
        /// </summary>
        private readonly List<Action> _waitingForSymbolAliases = new List<Action>();

        /// <summary>
        /// Bumped on every disconnect, so translations that finish for a closed session are dropped.
        /// </summary>
        private int _session;

        public SymbolRepository(
            IServerCommunicator serverCommunicator,
            Func<ProtoSymbol, CancellationToken, ITranslateSymbolModelPromise> translateSymbolPromiseFactory,
            Lazy<ILazySymbolAliasesRepository> symbolAliasesRepository)
            : base(ThreadKind.Main)
        {
            _serverCommunicator = serverCommunicator;
            _translateSymbolPromiseFactory = translateSymbolPromiseFactory;
            _symbolAliasesRepository = symbolAliasesRepository;

            _serverCommunicator.RegisterCallback<ProtoSymbolChangedEvent>(OnSymbolChanged);
            _serverCommunicator.IsReadyChanged += OnServerCommunicatorIsReadyChanged;
            // Initial readiness copies the connection's, since no event reports the state at
            // construction.
            IsReady = _serverCommunicator.IsReady;
        }

        public event Action<IEnumerable<long>> SymbolsUpdated;

        public IPromise<GetSymbolModelPromiseResult> GetSymbolModelById(long symbolId, IPublicCancellationToken cancellationToken)
        {
            // Goes through the batch path, then picks the symbol with this id. An id the server
            // does not return gives SymbolNotFound.
            return ToSingle(GetSeveralSymbolModelsByIds(new[] { symbolId }, cancellationToken), s => s.Id == symbolId);
        }

        public IPromise<GetSeveralSymbolModelsPromiseResult> GetSeveralSymbolModelsByIds(IEnumerable<long> symbolIds, IPublicCancellationToken cancellationToken)
        {
            // Duplicates go first. For example, ids [7, 7, 3] with 7 already kept request only
            // [3].
            var ids = symbolIds.Distinct().ToArray();
            var missing = ids.Where(id => !_symbolsById.ContainsKey(id)).ToArray();
            if (missing.Length == 0)
            {
                // Everything is already kept, so the promise completes at once without a server
                // call.
                return Promise.WithResult(new GetSeveralSymbolModelsPromiseResult(ids.Select(id => _symbolsById[id]).ToArray()));
            }

            var request = new ProtoSymbolByIdReq { SymbolId = missing };
            // collect runs after translation and reads the index again. The result therefore holds
            // both the already kept and the newly kept symbols, in the asked order, and leaves out
            // ids the server did not return.
            return Load(request, cancellationToken, () => ids.Where(_symbolsById.ContainsKey).Select(id => _symbolsById[id]).ToArray());
        }

        public IPromise<GetSymbolModelPromiseResult> GetSymbolModelByName(string symbolName, IPublicCancellationToken cancellationToken)
        {
            return ToSingle(GetSeveralSymbolModelsByNames(new[] { symbolName }, cancellationToken),
                s => string.Equals(s.Name, symbolName, StringComparison.OrdinalIgnoreCase));
        }

        public IPromise<GetSeveralSymbolModelsPromiseResult> GetSeveralSymbolModelsByNames(IEnumerable<string> symbolNames, IPublicCancellationToken cancellationToken)
        {
            // Names are de-duplicated case-insensitively, so "abc" and "ABC" count as one name and
            // one request entry.
            var names = symbolNames.Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
            var missing = names.Where(name => !_symbolsByName.ContainsKey(name)).ToArray();
            if (missing.Length == 0)
            {
                return Promise.WithResult(new GetSeveralSymbolModelsPromiseResult(names.Select(name => _symbolsByName[name]).ToArray()));
            }

            var request = new ProtoSymbolByNameReq();
            request.SymbolName.AddRange(missing);
            // The result is looked up by the asked name, so a server name that differs only in
            // case is still found.
            return Load(request, cancellationToken, () => names.Where(_symbolsByName.ContainsKey).Select(name => _symbolsByName[name]).ToArray());
        }

        public IPromise<GetSymbolModelPromiseResult> GetSymbolByAutochartistAlias(string symbolAlias, IPublicCancellationToken cancellationToken)
        {
            // Only kept symbols are searched, by a linear scan, since aliases have no index of
            // their own.
            var known = _symbolsById.Values.FirstOrDefault(s => string.Equals(s.AutochartistAlias, symbolAlias, StringComparison.OrdinalIgnoreCase));
            if (known != null)
            {
                return Promise.WithResult(new GetSymbolModelPromiseResult(known));
            }

            var request = new ProtoSymbolByAutochartistAliasReq();
            request.AutochartistAlias.Add(symbolAlias);
            // An alias is not a key of either index, so the result is taken from the translated
            // reply itself through onTranslated rather than by collect re-reading the indexes.
            ISymbol[] found = Array.Empty<ISymbol>();
            var loaded = Load(request, cancellationToken, () => found, symbols => found = symbols);
            // Any returned symbol counts. If the server sends several for one alias the first is
            // used, and an empty reply gives SymbolNotFound.
            return ToSingle(loaded, _ => true);
        }

        public IPromise<GetSymbolModelPromiseResult> GetSymbolByTradingCentralAlias(string symbolAlias, IPublicCancellationToken cancellationToken)
        {
            // Returned at once and completed later, possibly only after the aliases have loaded.
            var result = new Promise<GetSymbolModelPromiseResult>(cancellationToken);
            var aliases = _symbolAliasesRepository.Value;

            void LookUp()
            {
                // LookUp may run later from OnSymbolAliasesReady, after the caller has canceled.
                // In that case nothing further is done.
                if (cancellationToken.IsCanceled)
                {
                    return;
                }

                var name = aliases.Items
                    .FirstOrDefault(a => string.Equals(a.TradingCentralAlias, symbolAlias, StringComparison.OrdinalIgnoreCase))?.Name;
                // An alias with no entry, or an entry without a name, completes with
                // SymbolNotFound and never contacts the trading server.
                if (string.IsNullOrEmpty(name))
                {
                    result.RaiseCompleted(new GetSymbolModelPromiseResult(GetSymbolError.SymbolNotFound, $"No symbol has the Trading Central alias {symbolAlias}"));
                    return;
                }

                // Forwards the by-name result, errors included, to the returned promise.
                GetSymbolModelByName(name, cancellationToken).OnCompleted(result.RaiseCompleted);
            }

            if (aliases.IsReady)
            {
                LookUp();
            }
            else
            {
                WaitForSymbolAliases(LookUp);
            }

            return result;
        }

        private void WaitForSymbolAliases(Action action)
        {
            var aliases = _symbolAliasesRepository.Value;
            // Subscribes only for the first waiter, so a burst of lookups adds a single handler.
            if (_waitingForSymbolAliases.Count == 0)
            {
                aliases.Ready += OnSymbolAliasesReady;
            }

            _waitingForSymbolAliases.Add(action);
            // Called after the action is queued, so a Ready raised during this call already finds
            // the action in the list.
            aliases.LoadSymbolAliasesIfNeeded();
        }

        private void OnSymbolAliasesReady()
        {
            // Unsubscribes, copies and clears before running the actions. An action that has to
            // wait again then starts a fresh subscription instead of being lost or run twice.
            _symbolAliasesRepository.Value.Ready -= OnSymbolAliasesReady;
            var actions = _waitingForSymbolAliases.ToArray();
            _waitingForSymbolAliases.Clear();
            foreach (var action in actions)
            {
                action();
            }
        }

        /// <summary>
        /// Sends the request, translates every symbol of the reply and keeps it; the result holds
        /// what <paramref name="collect"/> picks from the kept symbols afterwards. A failed request
        /// fails the result; a symbol the server does not know is simply missing from it.
        /// </summary>
        private IPromise<GetSeveralSymbolModelsPromiseResult> Load(object request, IPublicCancellationToken cancellationToken,
            Func<ISymbol[]> collect, Action<ISymbol[]> onTranslated = null)
        {
            // Bound to the caller's token. Each later completion path checks IsCompleted and
            // cancellation before raising.
            var result = new Promise<GetSeveralSymbolModelsPromiseResult>(cancellationToken);
            if (!_serverCommunicator.IsReady)
            {
                // Fails at once without sending when disconnected. The error is Other, not
                // SymbolNotFound.
                result.RaiseCompleted(new GetSeveralSymbolModelsPromiseResult(GetSymbolError.Other, "The trading connection is not ready"));
                return result;
            }

            // The captured session lets TranslateAll drop translations that finish after a
            // disconnect.
            var session = _session;
            _serverCommunicator.SendRequestAsPromise(request, cancellationToken.SystemThreadingToken)
                .OnCompleted(response =>
                {
                    // A response that arrives after cancellation or after completion is ignored.
                    if (result.IsCompleted || cancellationToken.IsCanceled)
                    {
                        return;
                    }

                    if (!response.Succeed)
                    {
                        // The response's text becomes the error description.
                        result.RaiseCompleted(new GetSeveralSymbolModelsPromiseResult(GetSymbolError.Other, response.ToString()));
                        return;
                    }

                    TranslateAll(GetProtoSymbols(response), session, cancellationToken, symbols =>
                    {
                        if (result.IsCompleted || cancellationToken.IsCanceled)
                        {
                            return;
                        }

                        // Runs before collect, so a collect that reads what onTranslated stored
                        // sees this reply's symbols.
                        onTranslated?.Invoke(symbols);
                        // Symbols of a stale session were not kept, so collect finds fewer of
                        // them. After a disconnect during translation the result can be empty yet
                        // still count as success.
                        result.RaiseCompleted(new GetSeveralSymbolModelsPromiseResult(collect()));
                    });
                });

            return result;
        }

        private static IReadOnlyList<ProtoSymbol> GetProtoSymbols(PromiseResultWithResponse response)
        {
            // Takes the symbol list from whichever of the three reply types came back. Any other
            // reply type gives an empty list, so the lookup succeeds with nothing found.
            switch (response.Response)
            {
                case ProtoSymbolByIdRes byId:
                    return byId.Symbol;
                case ProtoSymbolByNameRes byName:
                    return byName.Symbol;
                case ProtoSymbolByAutochartistAliasRes byAlias:
                    return byAlias.Symbol;
                default:
                    return Array.Empty<ProtoSymbol>();
            }
        }

        /// <summary>
        /// Calls <paramref name="onCompleted"/> with the kept instances once every proto symbol has
        /// been translated (a symbol whose translation fails is left out).
        /// </summary>
        private void TranslateAll(IReadOnlyList<ProtoSymbol> protoSymbols, int session, IPublicCancellationToken cancellationToken, Action<ISymbol[]> onCompleted)
        {
            var symbols = new List<ISymbol>();
            // Counts down once per proto symbol, whether its translation succeeds or not, so
            // onCompleted runs exactly once, after the last one.
            var remaining = protoSymbols.Count;
            if (remaining == 0)
            {
                // An empty reply still calls back, so the waiting result completes.
                onCompleted(Array.Empty<ISymbol>());
                return;
            }

            foreach (var protoSymbol in protoSymbols)
            {
                _translateSymbolPromiseFactory(protoSymbol, cancellationToken.SystemThreadingToken).OnCompleted(translated =>
                {
                    // A failed translation, or one from a finished session, only counts down. For
                    // example, three symbols with one failing give an array of two.
                    if (translated.Succeed && session == _session)
                    {
                        // Keep may return an instance that is already kept, so callers always get
                        // the shared one.
                        symbols.Add(Keep(translated.SymbolModel));
                    }

                    if (--remaining == 0)
                    {
                        // Order follows the order in which translations finish, not the reply. The
                        // callers' collect puts the asked order back.
                        onCompleted(symbols.ToArray());
                    }
                });
            }
        }

        /// <summary>
        /// The first instance of an id stays; a later copy only updates it.
        /// </summary>
        private ISymbol Keep(ISymbol symbol)
        {
            // An id that is already kept returns the existing instance unchanged, and the new copy
            // is dropped. Changes reach kept symbols only through OnSymbolChanged.
            if (_symbolsById.TryGetValue(symbol.Id, out var kept))
            {
                return kept;
            }

            _symbolsById.Add(symbol.Id, symbol);
            // Uses the indexer rather than Add, so a different id with the same name (ignoring
            // case) takes over the name entry while the id index keeps both.
            _symbolsByName[symbol.Name] = symbol;
            return symbol;
        }

        private void OnSymbolChanged(ProtoSymbolChangedEvent symbolChangedEvent, string clientMessageId)
        {
            var protoSymbol = symbolChangedEvent.Symbol;
            // An event without a symbol is ignored.
            if (protoSymbol == null || !_symbolsById.TryGetValue(protoSymbol.SymbolId, out var kept))
            {
                // Not looked up yet: the first lookup will bring the current state.
                return;
            }

            var session = _session;
            // Not cancelable, and a failed translation is skipped. Whether a finished translation
            // applies is decided by the session and presence checks below.
            _translateSymbolPromiseFactory(protoSymbol, CancellationToken.None).OnSuccess(translated =>
            {
                // Skipped if a disconnect came in between, because the kept instance belongs to a
                // cleared session.
                if (session != _session || !_symbolsById.ContainsKey(kept.Id))
                {
                    return;
                }

                // Updates the shared instance in place, so everyone holding it sees the change.
                // The event carries only this id.
                kept.Update(translated.SymbolModel);
                SymbolsUpdated.Raise(new[] { kept.Id });
            });
        }

        private void OnServerCommunicatorIsReadyChanged()
        {
            if (_serverCommunicator.IsReady)
            {
                // A reconnect only restores readiness. Symbols are fetched again on their next
                // lookup.
                IsReady = true;
                return;
            }

            // Disconnected: the symbols belong to a session that is gone.
            _session++;
            IsReady = false;
            // Both indexes are cleared together, so a name lookup never finds a symbol the id
            // index has forgotten.
            _symbolsById.Clear();
            _symbolsByName.Clear();
        }

        private static IPromise<GetSymbolModelPromiseResult> ToSingle(IPromise<GetSeveralSymbolModelsPromiseResult> several, Func<ISymbol, bool> isWanted)
        {
            return several.ConvertResult(r =>
            {
                // The first symbol matching isWanted wins and is returned as a success.
                var symbol = r.SymbolModels.FirstOrDefault(isWanted);
                if (symbol != null)
                {
                    return new GetSymbolModelPromiseResult(symbol);
                }

                // No match: a successful batch means the server has no such symbol. A failed batch
                // passes on its error, Other when none is set, together with its description.
                return r.Succeed
                    ? new GetSymbolModelPromiseResult(GetSymbolError.SymbolNotFound)
                    : new GetSymbolModelPromiseResult(r.Error ?? GetSymbolError.Other, r.ErrorDescription);
            });
        }

        public void Dispose()
        {
            _serverCommunicator.IsReadyChanged -= OnServerCommunicatorIsReadyChanged;
            _serverCommunicator.UnregisterCallback<ProtoSymbolChangedEvent>(OnSymbolChanged);
            // Unsubscribes only while waiters hold a subscription. Otherwise the lazy alias
            // repository may never have been resolved and there is nothing to remove.
            if (_waitingForSymbolAliases.Count != 0)
            {
                _symbolAliasesRepository.Value.Ready -= OnSymbolAliasesReady;
                _waitingForSymbolAliases.Clear();
            }
        }
    }
}
