/*
 * Holds the parameters for closing part of a position: the shared close fields plus the size to
 * close. SizeToClose takes part in equality, hashing and the text form.
 */
using Mobile.Domain.Sizes;
using Mobile.Domain.Trading.Positions;

namespace Mobile.Domain.Trading.Parameters
{
  public class PartialClosePositionParameter : ClosePositionParameterBase
  {
    public PartialClosePositionParameter(IPosition position, Size sizeToClose, string method, VwapCalculationMode vwapCalculationMode)
      : base(position, method, vwapCalculationMode)
    {
      SizeToClose = sizeToClose;
    }

    public Size SizeToClose { get; }

    public override string ToString()
    {
      return $"{base.ToString()}, {nameof(SizeToClose)}: {SizeToClose}";
    }

    protected bool Equals(PartialClosePositionParameter other)
    {
      // The static object.Equals handles a null SizeToClose on either side without throwing.
      return base.Equals(other) && Equals(SizeToClose, other.SizeToClose);
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((PartialClosePositionParameter)obj);
    }

    public override int GetHashCode()
    {
      // A null SizeToClose contributes 0 to the hash, which matches the null handling of the base
      // class.
      return (base.GetHashCode() * 397) ^ (SizeToClose != null ? SizeToClose.GetHashCode() : 0);
    }
  }
}
