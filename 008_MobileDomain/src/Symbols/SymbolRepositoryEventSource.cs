using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;

namespace Mobile.Domain.Symbols
{
    /// <summary>
    /// Turns each batch of symbol updates into one CriticalSymbolPropertiesAreChanged: a symbol has
    /// critical changes when its name, digits or pip position changed, since open charts, orders and
    /// subscriptions are keyed or priced by them.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ISymbolRepositoryEventSource))]
    public class SymbolRepositoryEventSource : ISymbolRepositoryEventSource
    {
        public event Action<List<CriticalSymbolPropertiesUpdateState>> CriticalSymbolPropertiesAreChanged;

        public void HandleSymbolsUpdated(List<SymbolPair> pairs)
        {
            if (pairs == null || pairs.Count == 0)
            {
                return;
            }

            var states = pairs
                .Where(pair => pair.OldSymbol != null)
                .Select(pair => new CriticalSymbolPropertiesUpdateState(HasCriticalChanges(pair), pair.OldSymbol.Name))
                .ToList();

            if (states.Count > 0)
            {
                CriticalSymbolPropertiesAreChanged?.Invoke(states);
            }
        }

        private static bool HasCriticalChanges(SymbolPair pair)
        {
            var (oldSymbol, newSymbol) = pair;
            if (newSymbol == null)
            {
                return true;
            }

            return oldSymbol.Name != newSymbol.Name ||
                   oldSymbol.DigitsInfo.Digits != newSymbol.DigitsInfo.Digits ||
                   oldSymbol.DigitsInfo.PipPosition != newSymbol.DigitsInfo.PipPosition;
        }
    }
}
