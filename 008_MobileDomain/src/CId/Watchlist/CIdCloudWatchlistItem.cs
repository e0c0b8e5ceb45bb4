/*
 * Immutable pairing of an item id with a symbol name inside a cloud watchlist.
 */
namespace Mobile.Domain.CId.Watchlist;

public class CIdCloudWatchlistItem
{
    public CIdCloudWatchlistItem(long id, string symbolName)
    {
        Id = id;
        SymbolName = symbolName;
    }

    public long Id { get; }

    public string SymbolName { get; }
}
