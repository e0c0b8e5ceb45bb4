/*
 * Shared factory that creates one watcher per symbol context. It passes each watcher the same
 * repository and token factory, and every watcher makes its own token from that factory.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Symbols.Watcher
{
    [Export(InstanceKind.Singleton, typeof(ISymbolContextWatcherFactory))]
    public class SymbolContextWatcherFactory : ISymbolContextWatcherFactory
    {
        private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;

        private readonly ISymbolRepository _symbolRepository;

        public SymbolContextWatcherFactory(ISymbolRepository symbolRepository, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
        {
            _symbolRepository = symbolRepository;
            _privateCancellationTokenFactory = privateCancellationTokenFactory;
        }

        public ISymbolContextWatcher Create(ISymbolContext symbolContext)
        {
            return new SymbolContextWatcher(symbolContext, _symbolRepository, _privateCancellationTokenFactory);
        }
    }
}
