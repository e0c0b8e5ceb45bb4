/*
 * Narrows the repository context watcher contract to symbols and adds no members.
 */
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Instrumentation.ContextWatcher;

namespace Mobile.ViewModels.Symbols.Watcher
{
    public interface ISymbolContextWatcher : IRepositoryContextWatcher<ISymbol>
    {

    }
}
