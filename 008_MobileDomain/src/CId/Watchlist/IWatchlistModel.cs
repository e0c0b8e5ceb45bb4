/*
 * Named watchlist of symbol strings for a broker, with edit permissions and notifications for
 * symbol, sort order and name changes. Symbol listeners register through an IEvent.
 */
using Mobile.Domain.Application.Events;

namespace Mobile.Domain.CId.Watchlist;

public interface IWatchlistModel
{
    string Key { get; }

    string Name { get; }

    string BrokerName { get; }

    string[] Symbols { get; }

    bool IsEditable { get; }

    bool CanBeEditedOrDuplicated { get; }

    IEvent<ISymbolsChangedEventListener> SymbolsChangedEvent { get; }

	event Action SortOrderChanged;

	event Action<string> NameChanged;
}
