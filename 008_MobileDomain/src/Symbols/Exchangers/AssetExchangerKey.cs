/*
 * Dictionary key for an exchanger between two assets, compared by the reference identity of both
 * assets rather than by their own equality. Both assets are required, and a null one throws in the
 * constructor.
 */
namespace Mobile.Domain.Symbols.Exchangers;

public readonly struct AssetExchangerKey : IEquatable<AssetExchangerKey>
{
    public AssetExchangerKey(IAsset from, IAsset to)
    {
        From = from ?? throw new ArgumentNullException(nameof(from));
        To = to ?? throw new ArgumentNullException(nameof(to));
    }

    public IAsset From { get; }

    public IAsset To { get; }

    public bool Equals(AssetExchangerKey other)
    {
        return ReferenceEquals(From, other.From) && ReferenceEquals(To, other.To);
    }

    public override bool Equals(object other)
    {
        return other is AssetExchangerKey key && Equals(key);
    }

    public override int GetHashCode()
    {
        // Multiplying From by 397 before the XOR makes the hash order-sensitive, so A→B and B→A
        // usually hash differently.
        return (From.GetHashCode() * 397) ^ To.GetHashCode();
    }

    public static bool operator ==(AssetExchangerKey left, AssetExchangerKey right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(AssetExchangerKey left, AssetExchangerKey right)
    {
        return !(left == right);
    }
}
