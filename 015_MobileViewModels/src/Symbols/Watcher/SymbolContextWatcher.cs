/*
 * Keeps a symbol context in step with the symbol repository. On each Ready event from the
 * repository, it looks up the context's current symbol id. The result either replaces the context
 * value or raises ItemNotFound. Dispose unsubscribes from the repository and cancels any lookup
 * still running.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Context;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Symbols;
using Mobile.Domain.TestInstrumentation;
using Mobile.Domain.Promises;

namespace Mobile.ViewModels.Symbols.Watcher
{
    public sealed class SymbolContextWatcher : MemoryTrackingObject, ISymbolContextWatcher
    {
        private readonly IPrivateCancellationToken _privateCancellationToken;

        private readonly ISymbolRepository _symbolRepository;

        public SymbolContextWatcher(ISymbolContext symbolContext,
                                    ISymbolRepository symbolRepository,
                                    IPrivateCancellationTokenFactory privateCancellationTokenFactory)
        {
            Context = symbolContext;
            _symbolRepository = symbolRepository;
            // Each watcher has its own cancellation token, so disposing one watcher cancels only
            // its own lookups.
            _privateCancellationToken = privateCancellationTokenFactory.Create();
            _symbolRepository.Ready += OnSymbolRepositoryReady;
        }

        public IContext<ISymbol> Context { get; }

        public event System.Action ItemNotFound;

        /// <summary>
        /// The handler is async void because it handles an event. HandleCancellation deals with a
        /// lookup that is cancelled because Dispose ran while it was awaited.
        /// </summary>
        private async void OnSymbolRepositoryReady()
        {
            await TryUpdateContextValueAsync(_privateCancellationToken.PublicToken).HandleCancellation();
        }

        private async Task TryUpdateContextValueAsync(IPublicCancellationToken cancellationToken)
        {
            // The lookup uses the id of the symbol held in the context at this moment, so the
            // context must already hold a symbol.
            var getSymbolModelPromiseResult = await _symbolRepository.GetSymbolModelById(Context.Value.Id, cancellationToken);

            if (!getSymbolModelPromiseResult.Succeed)
                ItemNotFound.Raise();
            else
                Context.Value = getSymbolModelPromiseResult.SymbolModel.NotNull();
        }
        
        public void Dispose()
        {
            _symbolRepository.Ready -= OnSymbolRepositoryReady;
            // Cancelling stops a lookup that is still in flight from updating the context or
            // raising ItemNotFound after disposal.
            _privateCancellationToken.Cancel();
        }
    }
}
