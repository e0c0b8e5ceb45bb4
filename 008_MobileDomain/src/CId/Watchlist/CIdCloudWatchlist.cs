/*
 * Cloud copy of a watchlist, holding its id, name, broker and symbol items.
 */
namespace Mobile.Domain.CId.Watchlist;

public class CIdCloudWatchlist : CIdCloudObject
{
    /// <summary>
    /// Goes through the key-only base constructor, so Version stays 0 unless the other constructor
    /// sets it.
    /// </summary>
    public CIdCloudWatchlist(string key, long id, string name, string brokerName, CIdCloudWatchlistItem[] symbols)
        : base(key)
    {
        Id = id;
        Name = name;
        BrokerName = brokerName;
        Symbols = symbols;
    }

    /// <summary>
    /// Sets Version after the chained constructor has filled the other fields.
    /// </summary>
    public CIdCloudWatchlist(string key, long version, long id, string name, string brokerName, CIdCloudWatchlistItem[] symbols)
        : this(key, id, name, brokerName, symbols)
    {
        SetVersion(version);
    }

    public long Id { get; }

    public string Name { get; }

    public string BrokerName { get; }

    public CIdCloudWatchlistItem[] Symbols { get; }
}
