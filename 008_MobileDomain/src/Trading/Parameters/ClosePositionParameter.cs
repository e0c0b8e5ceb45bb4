/*
 * Holds the parameters for closing a whole position and gives them type-exact value equality on
 * top of the shared close fields.
 */
using Mobile.Domain.Trading.Positions;

namespace Mobile.Domain.Trading.Parameters
{
  public class ClosePositionParameter : ClosePositionParameterBase
  {
    public ClosePositionParameter(IPosition position, string method, VwapCalculationMode vwapCalculationMode) : base(position, method, vwapCalculationMode)
    {
    }

    /// <summary>
    /// Two instances are equal only when every base field matches and the CloseWithPositionId
    /// values are the same.
    /// </summary>
    protected bool Equals(ClosePositionParameter other)
    {
      return base.Equals(other) && CloseWithPositionId == other.CloseWithPositionId;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((ClosePositionParameter)obj);
    }

    public override int GetHashCode()
    {
      // Mixes the base hash with CloseWithPositionId, using the same 397 multiplier as the base
      // class.
      return (base.GetHashCode() * 397) ^ CloseWithPositionId.GetHashCode();
    }
  }
}
