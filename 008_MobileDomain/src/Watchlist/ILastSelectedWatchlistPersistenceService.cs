/*
 * Keeps the last selected watchlist's key, name and broker, looks up a key by broker name and a
 * name by key, and writes all three with SetAndSave.
 */
namespace Mobile.Domain.Watchlist
{
    public interface ILastSelectedWatchlistPersistenceService
    {
        string LastKey { get; }
        string LastName { get; }
        string LastBrokerName { get; }
        string GetKey(string brokerName);
        string GetName(string watchlistKey);
        void SetAndSave(string brokerName, string watchlistKey, string watchlistName);
    }
}
