/*
 * Records which order fields a modification touched, as a set of flags compared by value. Every
 * flag defaults to false, so callers name only the ones that changed. Equality and hashing cover
 * all six flags, including volume.
 */
namespace Mobile.Domain.Trading.Modify;

public struct ModifiedOrderFields
{
    /// <summary>
    /// The volume flag has no public getter. Still, two instances that differ only in it are
    /// unequal and usually hash differently.
    /// </summary>
    private readonly bool _isVolumeChanged;

    public ModifiedOrderFields(bool isStopLossChanged = false, bool isLanmeTorChanged = false, bool isEntryPriceChanged = false,
        bool isExpirationDateChanged = false, bool isVolumeChanged = false, bool isStakeChanged = false)
        : this()
    {
        IsStakeChanged = isStakeChanged;
        IsStopLossChanged = isStopLossChanged;
        IsLanmeTorChanged = isLanmeTorChanged;
        IsEntryPriceChanged = isEntryPriceChanged;
        IsExpirationDateChanged = isExpirationDateChanged;
        _isVolumeChanged = isVolumeChanged;
    }

    public bool IsEntryPriceChanged { get; }

    public bool IsExpirationDateChanged { get; }

    public bool IsStopLossChanged { get; }

    public bool IsLanmeTorChanged { get; }

    public bool IsStakeChanged { get; }

    public bool Equals(ModifiedOrderFields other)
    {
        return IsEntryPriceChanged.Equals(other.IsEntryPriceChanged) && IsExpirationDateChanged.Equals(other.IsExpirationDateChanged) &&
               _isVolumeChanged.Equals(other._isVolumeChanged) && IsStopLossChanged.Equals(other.IsStopLossChanged) &&
               IsLanmeTorChanged.Equals(other.IsLanmeTorChanged) && IsStakeChanged.Equals(other.IsStakeChanged);
    }

    /// <summary>
    /// A boxed ModifiedOrderFields compares by its flags. Null or any other type gives false.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        return obj is ModifiedOrderFields && Equals((ModifiedOrderFields)obj);
    }

    public override int GetHashCode()
    {
        // Multiply-and-xor with 397 runs over the same six flags that Equals uses, so equal values
        // hash alike. Unchecked lets overflow wrap instead of throwing.
        unchecked
        {
            var hashCode = IsEntryPriceChanged.GetHashCode();
            hashCode = (hashCode * 397) ^ IsExpirationDateChanged.GetHashCode();
            hashCode = (hashCode * 397) ^ _isVolumeChanged.GetHashCode();
            hashCode = (hashCode * 397) ^ IsStopLossChanged.GetHashCode();
            hashCode = (hashCode * 397) ^ IsLanmeTorChanged.GetHashCode();
            hashCode = (hashCode * 397) ^ IsStakeChanged.GetHashCode();
            return hashCode;
        }
    }
}
