/*
 * Repository of SymbolAlias items that loads them on demand through LoadSymbolAliasesIfNeeded and
 * reports extended readiness.
 */
using System.Collections.Generic;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Symbols.Aliases
{
    public interface ILazySymbolAliasesRepository : IReadyStatusProviderExtended
    {
        IEnumerable<SymbolAlias> Items { get; }

        void LoadSymbolAliasesIfNeeded();
    }
}
