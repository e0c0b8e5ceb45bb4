/*
 * Immutable key and value pair returned by a cloud search.
 */
namespace Mobile.Domain.CId.Watchlist;

public class CIdCloudSearchItem
{
    public CIdCloudSearchItem(string key, string value)
    {
        Key = key;
        Value = value;
    }

    public string Key { get; }

    public string Value { get; }
}
