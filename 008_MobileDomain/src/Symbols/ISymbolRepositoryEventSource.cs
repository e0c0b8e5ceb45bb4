/*
 * Accepts updated symbol pairs through HandleSymbolsUpdated and raises
 * CriticalSymbolPropertiesAreChanged with a list of change states.
 */
using System;
using System.Collections.Generic;

namespace Mobile.Domain.Symbols
{
    public interface ISymbolRepositoryEventSource
    {
        event Action<List<CriticalSymbolPropertiesUpdateState>> CriticalSymbolPropertiesAreChanged;
        void HandleSymbolsUpdated(List<SymbolPair> pairs);
    }
}
