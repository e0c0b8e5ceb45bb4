/*
 * Keeps the symbols loaded during a connection session in four lookup tables: by id, by name, and,
 * for enabled symbols only, by two kinds of alias. Add fills the tables and skips any symbol whose
 * id or name is already stored. When the connection provider becomes not ready, every table is
 * cleared and the storage reports not ready. Authentication only copies the provider's readiness
 * back, so the tables stay empty until symbols are added again.
 */
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Repositories
{
    [Export(typeof(ILoadedSymbolStorage))]
    public class LoadedSymbolStorage : ReadyStatusProviderBase, ILoadedSymbolStorage
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("LoadedSymbolStorage");
        private readonly IServerConnectionStatusProvider _serverConnectionStatusProvider;
        /// <summary>
        /// The two alias tables hold enabled symbols only and are filled by indexer assignment. A
        /// later symbol with the same alias replaces the earlier one instead of throwing.
        /// </summary>
        private readonly Dictionary<string, ISymbol> _symbolByAutochartistAlias = new Dictionary<string, ISymbol>();
        private readonly Dictionary<long, ISymbol> _symbolById = new Dictionary<long, ISymbol>();
        private readonly Dictionary<string, ISymbol> _symbolByName = new Dictionary<string, ISymbol>();
        private readonly Dictionary<string, ISymbol> _symbolByTradingCentralAlias = new Dictionary<string, ISymbol>();

        public LoadedSymbolStorage(IServerConnectionStatusProvider serverConnectionStatusProvider) : base(ThreadKind.Main)
        {
            _serverConnectionStatusProvider = serverConnectionStatusProvider;
            _serverConnectionStatusProvider.Authenticated += OnAuthenticated;
            _serverConnectionStatusProvider.NotReady += OnConnectionStatusProviderNotReady;
            // Initial readiness mirrors the provider, as OnAuthenticated does later.
            IsReady = _serverConnectionStatusProvider.IsReady;
        }

        public ISymbol? TryGetLoadedSymbolById(long symbolId)
        {
            return _symbolById.GetItemOrDefault(symbolId);
        }

        public ISymbol? TryGetLoadedSymbolByName(string symbolName)
        {
            // The guard is needed because Dictionary.TryGetValue throws ArgumentNullException for
            // a null key.
            if (symbolName is null)
            {
                return null;
            }

            _symbolByName.TryGetValue(symbolName, out var symbol);
            return symbol;
        }

        public ISymbol? TryGetLoadedSymbolByTradingCentralAlias(string symbolAlias)
        {
            return _symbolByTradingCentralAlias.GetItemOrDefault(symbolAlias);
        }

        public ISymbol? TryGetLoadedSymbolByAutochartistAlias(string symbolAlias)
        {
            return _symbolByAutochartistAlias.GetItemOrDefault(symbolAlias);
        }

        public void Add(ISymbol symbolModel)
        {
            // A stored id is never replaced. The dev error is logged only when the name also
            // matches. The same id with a different name is dropped silently.
            if (_symbolById.TryGetValue(symbolModel.Id, out var symbolById))
            {
                if (symbolById.Name == symbolModel.Name)
                {
                    _logger.Info($"Symbol with same name and id detected, ID {symbolModel.Id}, name {symbolModel.Name}");
                    _logger.DevError("Duplicate symbol ID and name detected, should happen only when symbol has been renamed");
                }

                return;
            }

            // A stored name under another id keeps the existing symbol and drops the incoming one.
            // This keeps the id and name tables holding the same set of symbols.
            if (_symbolByName.TryGetValue(symbolModel.Name, out var symbolByName))
            {
                _logger.Info($"Duplicate symbol name detected, name {symbolModel.Name}, ids: {symbolModel.Id}, {symbolByName.Id}");
                _logger.DevError("Duplicate symbol name with different id detected, how is this possible? Removing old symbol");
                return;
            }

            _symbolByName.Add(symbolModel.Name, symbolModel);
            _symbolById.Add(symbolModel.Id, symbolModel);

            // Disabled symbols are still findable by id and name but not by alias.
            if (symbolModel.IsEnabled)
            {
                _symbolByTradingCentralAlias[symbolModel.TradingCentralAlias] = symbolModel;
                _symbolByAutochartistAlias[symbolModel.AutochartistAlias] = symbolModel;
            }
        }

        /// <summary>
        /// Clearing here means lookups return null after a disconnect until Add runs again.
        /// </summary>
        void OnConnectionStatusProviderNotReady()
        {
            IsReady = false;
            _symbolByName.Clear();
            _symbolById.Clear();
            _symbolByAutochartistAlias.Clear();
            _symbolByTradingCentralAlias.Clear();
        }

        void OnAuthenticated(AuthenticatedArgs args)
        {
            IsReady = _serverConnectionStatusProvider.IsReady;
        }

        /// <summary>
        /// Only detaches the two handlers; the tables are left as they are.
        /// </summary>
        public void Dispose()
        {
            _serverConnectionStatusProvider.NotReady -= OnConnectionStatusProviderNotReady;
            _serverConnectionStatusProvider.Authenticated -= OnAuthenticated;
        }
    }
}
