using System;
using Mobile.Domain.CId.Watchlist;

namespace Mobile.Domain.Watchlist
{
    /// <summary>
    /// Holds the selected watchlist, which callers can set, and whether it can be edited or
    /// duplicated. It is itself a symbols-changed listener, and it raises its own events for
    /// changes to the current watchlist, its sort order and its symbols.
    /// </summary>
    public interface ICurrentWatchlistRepository : ISymbolsChangedEventListener
    {
        IWatchlistModel Current { get; set; }
        bool CanCurrentBeEditedOrDuplicated { get; }
        event Action CurrentChanged;
        event Action SortOrderChanged;
        event Action SymbolsChanged;
    }
}
