/*
 * Supplies a read-only watchlist built from persisted data. Key, name and broker name come from
 * the last-selected-watchlist persistence service, and symbols come from the symbol cache ordered
 * by SortOrder. Every property reads its source on each access, so nothing is copied or stored
 * here. A null key or name becomes an empty string, while the broker name stays nullable.
 */
using Core.Container;
using Mobile.Domain.Application.Events;
using System;
using System.Linq;

namespace Mobile.Domain.Watchlist
{
    [ExportInstancePerDependency(typeof(CachedWatchlistModel))]
    public class CachedWatchlistModel : CId.Watchlist.IWatchlistModel
    {
        private readonly ILastSelectedWatchlistPersistenceService _lastSelectedWatchlistPersistenceService;
        private readonly IWatchlistSymbolsCacheRepository _watchlistSymbolsCacheRepository;

        public CachedWatchlistModel(IWatchlistSymbolsCacheRepository watchlistSymbolsCacheRepository,
                                    ILastSelectedWatchlistPersistenceService lastSelectedWatchlistPersistenceService)
        {
            _watchlistSymbolsCacheRepository = watchlistSymbolsCacheRepository;
            _lastSelectedWatchlistPersistenceService = lastSelectedWatchlistPersistenceService;
        }

        public string Key => _lastSelectedWatchlistPersistenceService.LastKey ?? String.Empty;

        public string Name => _lastSelectedWatchlistPersistenceService.LastName ?? String.Empty;

        public string? BrokerName => _lastSelectedWatchlistPersistenceService.LastBrokerName;

        /// <summary>
        /// Builds a new array on each access. For example, cached items (SortOrder 2, "A") and
        /// (SortOrder 0, "B") yield ["B", "A"].
        /// </summary>
        public string[] Symbols =>
            _watchlistSymbolsCacheRepository.Items
                                            .OrderBy(m => m.SortOrder)
                                            .Select(memento => memento.SymbolName)
                                            .ToArray();

        /// <summary>
        /// Both flags are fixed at false, so this model never reports itself as editable or
        /// duplicable.
        /// </summary>
        public bool IsEditable => false;
        public bool CanBeEditedOrDuplicated => false;

        /// <summary>
        /// Declared for the interface; nothing in this class raises them.
        /// </summary>
        public event Action? SortOrderChanged;
        public event Action<string>? NameChanged;

        /// <summary>
        /// Each access returns a different new Event that nothing here raises, so listeners added
        /// through it receive no notifications from this model.
        /// </summary>
        public IEvent<CId.Watchlist.ISymbolsChangedEventListener> SymbolsChangedEvent => new Event<CId.Watchlist.ISymbolsChangedEventListener>();
    }
}
