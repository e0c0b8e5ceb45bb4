/*
 * Exposes recent symbol names as a settable collection, adds single names, and raises
 * SymbolsUpdated.
 */
using System;
using System.Collections.Generic;

namespace Mobile.Domain.Symbols.RecentSymbols
{
    public interface IRecentSymbolsPersistenceService
    {
        IReadOnlyCollection<string> Symbols { get; set; }
        event Action SymbolsUpdated;
        void Add(string symbol);
    }
}
