/*
 * Reads and writes the last watchlist selection through three mementos. One holds the overall last
 * choice, one holds a key per broker, and one holds a name per key. SetAndSave updates all three
 * together and then asks the persistence service to save each memento type. The getters only read
 * the in-memory mementos.
 */
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Watchlist
{
    [Export(InstanceKind.Singleton, typeof(ILastSelectedWatchlistPersistenceService))]
    public class LastSelectedWatchlistPersistenceService : ILastSelectedWatchlistPersistenceService
    {
        private readonly LastSelectedWatchlistPerBrokerMemento _lastSelectedWatchlistPerBrokerMemento;
        private readonly LastSelectedWatchlistMemento _lastSelectedWatchlistMemento;
        private readonly WatchlistNamePerKeyMemento _watchlistNamePerKeyMemento;
        private readonly IPersistenceService _persistenceService;

        public LastSelectedWatchlistPersistenceService(
            LastSelectedWatchlistPerBrokerMemento lastSelectedWatchlistPerBrokerMemento,
            LastSelectedWatchlistMemento lastSelectedWatchlistMemento,
            WatchlistNamePerKeyMemento watchlistNamePerKeyMemento,
            IPersistenceService persistenceService)
        {
            _lastSelectedWatchlistPerBrokerMemento = lastSelectedWatchlistPerBrokerMemento;
            _lastSelectedWatchlistMemento = lastSelectedWatchlistMemento;
            _watchlistNamePerKeyMemento = watchlistNamePerKeyMemento;
            _persistenceService = persistenceService;
        }

        /// <summary>
        /// These come from the single overall selection, whichever broker it was made under.
        /// </summary>
        public string LastKey => _lastSelectedWatchlistMemento.SelectedWatchlistKey;
        public string LastBrokerName => _lastSelectedWatchlistMemento.SelectedWatchlistBrokerName;
        public string LastName => _lastSelectedWatchlistMemento.SelectedWatchlistName;

        public string GetKey(string brokerName)
        {
            // Returns null when this broker has never had a selection; a null brokerName makes the
            // dictionary throw.
            return _lastSelectedWatchlistPerBrokerMemento.SelectedWatchlistsPerBrokers.GetValueOrDefault(brokerName);
        }

        public string GetName(string watchlistKey)
        {
            // Returns null for an unknown key.
            return _watchlistNamePerKeyMemento.WatchlistNamesPerKeys.GetValueOrDefault(watchlistKey);
        }

        /// <summary>
        /// For example, SetAndSave("b1", "k7", null) maps b1 to k7 and stores an empty name for k7,
        /// but the overall memento's name is set to null.
        /// </summary>
        public void SetAndSave(string brokerName, string watchlistKey, string watchlistName)
        {
            _lastSelectedWatchlistPerBrokerMemento.SelectedWatchlistsPerBrokers[brokerName] = watchlistKey;
            _lastSelectedWatchlistMemento.SelectedWatchlistKey = watchlistKey;
            _lastSelectedWatchlistMemento.SelectedWatchlistName = watchlistName;
            _lastSelectedWatchlistMemento.SelectedWatchlistBrokerName = brokerName;

            _watchlistNamePerKeyMemento.WatchlistNamesPerKeys[watchlistKey] = watchlistName ?? string.Empty;

            // Three separate saves, one per memento type, each started and not awaited here.
            _persistenceService.SaveMementoByTypeAsync(typeof(LastSelectedWatchlistPerBrokerMemento));
            _persistenceService.SaveMementoByTypeAsync(typeof(LastSelectedWatchlistMemento));
            _persistenceService.SaveMementoByTypeAsync(typeof(WatchlistNamePerKeyMemento));
        }
    }
}
