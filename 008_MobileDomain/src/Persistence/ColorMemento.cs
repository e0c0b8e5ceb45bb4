/*
 * Holds the four byte channels of a color with value equality, so two instances with the same A,
 * B, R and G compare equal and hash alike. The == and != operators go through the static
 * object.Equals, which handles null and same-reference cases before calling the overridden Equals.
 */
namespace Mobile.Domain.Persistence
{
    public class ColorMemento
    {
        public byte A { get; set; }
        public byte B { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }

        private bool Equals(ColorMemento other)
        {
            return A == other.A && B == other.B && R == other.R && G == other.G;
        }

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so an instance of a derived type never equals a
            // plain ColorMemento even with identical channels.
            if (obj.GetType() != GetType()) return false;
            return Equals((ColorMemento)obj);
        }

        public override int GetHashCode()
        {
            // All four channels feed the hash, matching Equals; unchecked lets the multiply wrap
            // instead of throwing. Example: A=1 and the rest 0 gives 397, then 157609, then
            // 62570773.
            unchecked
            {
                var hashCode = A.GetHashCode();
                hashCode = (hashCode * 397) ^ B.GetHashCode();
                hashCode = (hashCode * 397) ^ R.GetHashCode();
                hashCode = (hashCode * 397) ^ G.GetHashCode();
                return hashCode;
            }
        }

        public static bool operator ==(ColorMemento? left, ColorMemento? right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ColorMemento? left, ColorMemento? right)
        {
            return !Equals(left, right);
        }
    }
}
