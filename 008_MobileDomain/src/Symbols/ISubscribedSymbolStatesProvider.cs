/*
 * Returns the info states of subscribed symbols as a sequence.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Symbols
{
    public interface ISubscribedSymbolStatesProvider
    {
        IEnumerable<SymbolInfoState> GetSubscribedSymbolStates();
    }
}
