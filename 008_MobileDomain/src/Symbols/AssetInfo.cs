/*
 * An immutable asset identity with value equality over Id, DisplayName and Digits. The interface
 * Equals does the comparison, and the object overload and both operators route to it.
 */
using System;

namespace Mobile.Domain.Symbols
{
    public sealed class AssetInfo : IAssetInfo, IEquatable<IAssetInfo>
    {
        public AssetInfo(long id, string displayName, int digits)
        {
            Id = id;
            DisplayName = displayName;
            Digits = digits;
        }

        public long Id { get; }

        public string DisplayName { get; }

        public int Digits { get; }

        public bool Equals(IAssetInfo other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // DisplayName is compared ordinally and case-sensitively. Any IAssetInfo
            // implementation can equal this one if all three values match.
            return Id == other.Id && string.Equals(DisplayName, other.DisplayName) && Digits == other.Digits;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // This overload requires the exact runtime type, so here only another AssetInfo can be
            // equal.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((IAssetInfo)(AssetInfo)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Id.GetHashCode();
                // Multiplying by 397 before each XOR mixes every field into the hash. Unchecked
                // lets overflow wrap, and a null DisplayName contributes 0.
                hashCode = (hashCode * 397) ^ (DisplayName != null ? DisplayName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Digits;
                return hashCode;
            }
        }

        public static bool operator ==(AssetInfo left, AssetInfo right)
        {
            // Static object.Equals returns true for two nulls and false when only one side is
            // null, before it calls the override.
            return Equals(left, right);
        }

        public static bool operator !=(AssetInfo left, AssetInfo right)
        {
            return !Equals(left, right);
        }
    }
}
