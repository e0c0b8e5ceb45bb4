/*
 * Builds the selector's list of other symbols asynchronously from the current watchlist. The
 * constructor subscribes to watchlist and repository events and requests a first update. Each
 * update walks a copy of the watchlist names, skips the context's symbol, resolves the other names
 * one by one and records the ones that fail. Dispose removes the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Async;
using Mobile.Domain.Context;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;
using Mobile.Domain.Watchlist;

namespace Mobile.ViewModels.Controls.SymbolSelector
{
    /// <summary>
    /// The symbols a selector offers beside its context's own: those of the current watchlist, in the watchlist's
    /// order, without the context's symbol. Names the symbol repository cannot resolve are kept in FailedSymbols.
    /// Updated when the current watchlist or its symbols change and when the repository becomes ready.
    /// </summary>
    [Export(typeof(ISymbolSelectorSymbolsValueSource), InstanceKind.Instance)]
    public class SymbolSelectorSymbolsValueSource : AsynchronouslyUpdatedValueSource<IReadOnlyCollection<ISymbol>>, ISymbolSelectorSymbolsValueSource
    {
        private readonly ISymbolContext _symbolContext;
        private readonly ICurrentWatchlistRepository _currentWatchlistRepository;
        private readonly ISymbolRepository _symbolRepository;

        public SymbolSelectorSymbolsValueSource(
            ISymbolContext symbolContext,
            ICurrentWatchlistRepository currentWatchlistRepository,
            ISymbolRepository symbolRepository,
            ISingularAsyncOperationFactory singularAsyncOperationFactory)
            : base(singularAsyncOperationFactory)
        {
            _symbolContext = symbolContext;
            _currentWatchlistRepository = currentWatchlistRepository;
            _symbolRepository = symbolRepository;
            _currentWatchlistRepository.CurrentChanged += RequestUpdate;
            _currentWatchlistRepository.SymbolsChanged += RequestUpdate;
            _symbolRepository.IsReadyChanged += RequestUpdate;
            RequestUpdate();
        }

        /// <summary>
        /// Empty until an update has resolved names; it is set by the same update that produces the
        /// value.
        /// </summary>
        public IReadOnlyCollection<string> FailedSymbols { get; private set; } = Array.Empty<string>();

        protected override async Task<IReadOnlyCollection<ISymbol>> UpdateValueAsync(IPublicCancellationToken cancellationToken)
        {
            // While the repository is not ready the list is empty and FailedSymbols keeps its
            // previous content.
            if (!_symbolRepository.IsReady)
                return Array.Empty<ISymbol>();

            var symbols = new List<ISymbol>();
            var failed = new List<string>();
            // ToArray takes a snapshot, so a watchlist change during the awaits cannot break the
            // loop; that change requests a new update instead.
            foreach (var name in _currentWatchlistRepository.Current.Symbols.ToArray())
            {
                // A cancelled update stops early and returns the symbols gathered so far.
                if (cancellationToken.IsCanceled)
                    break;

                // Compared by name with the symbol the context holds at this moment.
                if (name == _symbolContext.Value?.Name)
                    continue;

                var result = await _symbolRepository.GetSymbolModelByName(name, cancellationToken);
                if (result.Succeed)
                    symbols.Add(result.SymbolModel);
                else
                    failed.Add(name);
            }

            // Example: a watchlist of A, B and C, with B in the context and C unresolved, gives
            // the value [A] and FailedSymbols [C].
            FailedSymbols = failed;
            return symbols;
        }

        public override void Dispose()
        {
            _currentWatchlistRepository.CurrentChanged -= RequestUpdate;
            _currentWatchlistRepository.SymbolsChanged -= RequestUpdate;
            _symbolRepository.IsReadyChanged -= RequestUpdate;
            base.Dispose();
        }
    }
}
