/*
 * Produces the recent-symbol list for a symbol selector, with the context's current symbol always
 * placed first. It is followed by up to 19 other symbols. Those symbols come from stored names
 * resolved through the repository, or from the selector's own symbols when storage is empty or
 * holds only the current symbol. Each finished, uncancelled update writes the resulting names back
 * to storage. Repository readiness changes, stored-list changes and selector invalidation all
 * request a new update.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.RecentSymbols;
using Mobile.Domain.Async;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Controls.SymbolSelector;

namespace Mobile.Infrastructure.Symbols.RecentSymbols
{
    [Export(
        typeof(IRecentSymbolSelectorSymbolsValueSource),
        InstanceKind.Instance)]
    public class RecentSymbolSelectorSymbolsValueSource : AsynchronouslyUpdatedValueSource<IReadOnlyCollection<ISymbol>>, IRecentSymbolSelectorSymbolsValueSource
    {
        private readonly IRecentSymbolsPersistenceService _recentSymbolsPersistenceService;
        private readonly ISymbolSelectorSymbolsValueSource _selectorValueSource;
        private readonly ISymbolContext _symbolContext;
        private readonly ISymbolRepository _symbolRepository;

        /// <summary>
        /// True only while this class writes to storage. Because the storage setter raises
        /// SymbolsUpdated synchronously, the handlers check this flag to ignore that echo and avoid
        /// an endless update loop.
        /// </summary>
        private bool _isInitializingRecentSymbols;

        public RecentSymbolSelectorSymbolsValueSource(
            ISymbolContext symbolContext,
            Func<ISymbolContext, ISymbolSelectorSymbolsValueSource> symbolSelectorSymbolsValueSourceFactory,
            IRecentSymbolsPersistenceService recentSymbolsPersistenceService,
            ISingularAsyncOperationFactory singularAsyncOperationFactory,

            ISymbolRepository symbolRepository)
            : base(singularAsyncOperationFactory)
        {
            _symbolContext = symbolContext;
            _recentSymbolsPersistenceService = recentSymbolsPersistenceService;
            _symbolRepository = symbolRepository;
            _selectorValueSource = symbolSelectorSymbolsValueSourceFactory.Invoke(_symbolContext);
            _symbolRepository.IsReadyChanged += RequestUpdate;
            _recentSymbolsPersistenceService.SymbolsUpdated += OnRecentSymbolsChanged;
            _selectorValueSource.Invalidated += OnSelectorValueSourceInvalidated;
            RequestUpdate();
        }

        private ISymbol[] CreateSymbolSequenceAndUpdateStorage(IEnumerable<ISymbol> sourceSymbols)
        {
            var sourceSymbolsArray = sourceSymbols as ISymbol[] ?? sourceSymbols.ToArray();
            // Min then Clamp amounts to min(length, 19). For example, 25 sources give 19 and 7
            // sources give 7, so together with the prepended current symbol the list holds at most
            // 20.
            var symbolsCount = Math.Clamp(Math.Min(sourceSymbolsArray.Length, 20), 0, 19);

            var result = new[] { _symbolContext.Value }
                .Concat(sourceSymbolsArray[..symbolsCount])
                .ToArray();

            _isInitializingRecentSymbols = true;
            _recentSymbolsPersistenceService.Symbols = result.Select(symbol => symbol.Name).ToArray();
            _isInitializingRecentSymbols = false;

            return result;
        }

        protected override async Task<IReadOnlyCollection<ISymbol>> UpdateValueAsync(Core.Tools.Cancellation.IPublicCancellationToken cancellationToken)
        {
            // Seed case: with nothing stored, or only the current symbol stored, the selector's
            // symbols fill the list.
            if (_recentSymbolsPersistenceService.Symbols.Count == 0 || (_recentSymbolsPersistenceService.Symbols.Count == 1 && _symbolContext.Value.Name == _recentSymbolsPersistenceService.Symbols.First()))
                return CreateSymbolSequenceAndUpdateStorage(_selectorValueSource.Value ?? Array.Empty<ISymbol>());

            // An empty result is temporary, because IsReadyChanged requests another update once
            // the repository is ready.
            if (!_symbolRepository.IsReady)
                return [];

            var symbols = new List<ISymbol>(20);

            // ToArray takes a snapshot, so the loop is unaffected if the stored list is replaced
            // while the awaits run.
            foreach (var name in _recentSymbolsPersistenceService.Symbols.ToArray())
            {
                if (cancellationToken.IsCanceled)
                    break;

                // The current symbol is skipped here because CreateSymbolSequenceAndUpdateStorage
                // puts it at the front.
                if (name == _symbolContext.Value.Name)
                    continue;

                var symbolPromise = await _symbolRepository.GetSymbolModelByName(name, cancellationToken);

                // Names that fail to resolve are left out, and the rewrite at the end drops them
                // from storage.
                if (symbolPromise.Succeed)
                    symbols.Add(symbolPromise.SymbolModel);
            }

            // A cancelled run holds only part of the names, so it leaves storage untouched.
            if (cancellationToken.IsCanceled)
                return symbols;

            return CreateSymbolSequenceAndUpdateStorage(symbols);
        }

        /// <summary>
        /// Ignores the SymbolsUpdated event caused by this class's own write.
        /// </summary>
        private void OnRecentSymbolsChanged()
        {
            if (!_isInitializingRecentSymbols)
                RequestUpdate();
        }

        private void OnSelectorValueSourceInvalidated()
        {
            if (!_isInitializingRecentSymbols)
                RequestUpdate();
        }

        /// <summary>
        /// The selector value source is disposed here because this instance created it through the
        /// factory.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _symbolRepository.IsReadyChanged -= RequestUpdate;
            _recentSymbolsPersistenceService.SymbolsUpdated -= OnRecentSymbolsChanged;
            _selectorValueSource.Invalidated -= OnSelectorValueSourceInvalidated;
            _selectorValueSource.Dispose();
        }
    }
}
