/*
 * Cloud object recording the order of watchlist keys for a broker. Equality compares item keys in
 * order, then Version and Key, and ignores BrokerName.
 */
using System.Linq;
using Core.Tools.Extensions;

namespace Mobile.Domain.CId.Watchlist;

public class CIdCloudWatchlistOrder : CIdCloudObject, IEquatable<CIdCloudWatchlistOrder>
{
    public IList<string> ItemKeys { get; } = new List<string>();

    public CIdCloudWatchlistOrder(string key, string brokerName) : base(key)
    {
        BrokerName = brokerName;
    }

    public CIdCloudWatchlistOrder(string key, long version, string brokerName) : this(key, brokerName)
    {
        SetVersion(version);
    }

    public CIdCloudWatchlistOrder(string key, long version, string brokerName, string[] itemKeys) :
        this(key, version, brokerName)
    {
        // A null itemKeys array gives an empty order instead of an exception.
        if (itemKeys is not null)
        {
            ItemKeys.AddRange(itemKeys);
        }

        SetVersion(version);
    }

    public string BrokerName { get; }

    public bool Equals(CIdCloudWatchlistOrder? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return ItemKeys.SequenceEqual(other.ItemKeys) &&
               Equals(Version, other.Version) &&
               Equals(Key, other.Key);
    }

    /// <summary>
    /// Copies the keys into a new array, so edits to the clone's list do not reach this one.
    /// </summary>
    public CIdCloudWatchlistOrder Clone(long newVersion)
        => new(Key, newVersion, BrokerName, ItemKeys.ToArray());

    public override bool Equals(object? obj) => Equals(obj as CIdCloudWatchlistOrder);

    /// <summary>
    /// Adds each item's hash plus the Key hash with wraparound. For keys a and b that is
    /// h(a)+h(K)+h(b)+h(K), and an empty list gives 0. The hash follows the mutable ItemKeys list.
    /// </summary>
    public override int GetHashCode() => ItemKeys.Aggregate(0, (sum, s) => unchecked(sum + s.GetHashCode() + Key.GetHashCode())) % int.MaxValue;
}
