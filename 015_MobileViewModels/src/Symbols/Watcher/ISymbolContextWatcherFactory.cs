/*
 * Factory that builds a watcher for a given symbol context.
 */
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Symbols.Watcher
{
    public interface ISymbolContextWatcherFactory
    {
        ISymbolContextWatcher Create(ISymbolContext symbolContext);
    }
}
