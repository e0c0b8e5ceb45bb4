/*
 * Holds the values shared by close requests. The position, the method string and the VWAP mode are
 * fixed at construction, while the tolerance, the desired VWAP and the counterpart position id are
 * optional and set afterwards. Equality and hashing cover all six values and require the exact
 * same runtime type, so subclasses extend them with their own fields.
 */
using Mobile.Domain.Trading.Positions;

namespace Mobile.Domain.Trading.Parameters
{
  public abstract class ClosePositionParameterBase
  {
    protected ClosePositionParameterBase(IPosition position, string method, VwapCalculationMode vwapCalculationMode)
    {
      Position = position;
      Method = method;
      VwapCalculationMode = vwapCalculationMode;
    }

    public IPosition Position { get; }
    public string Method { get; }
    public VwapCalculationMode VwapCalculationMode { get; }

    /// <summary>
    /// Null means the tolerance choice was not given. Equality treats null as different from false.
    /// </summary>
    public bool? CheckTolerance { get; set; }

    public decimal? DesiredVwap { get; set; }

    public long? CloseWithPositionId { get; set; }

    public override string ToString()
    {
      return $"{nameof(Position)}: {Position}, {nameof(CheckTolerance)}: {CheckTolerance}, {nameof(DesiredVwap)}: {DesiredVwap}, {nameof(CloseWithPositionId)}: {CloseWithPositionId}, {nameof(Method)}: {Method}";
    }

    protected bool Equals(ClosePositionParameterBase other)
    {
      return Equals(Position, other.Position)
             && Method == other.Method
             && VwapCalculationMode == other.VwapCalculationMode
             && CheckTolerance == other.CheckTolerance
             && DesiredVwap == other.DesiredVwap
             && CloseWithPositionId == other.CloseWithPositionId;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      // Instances of different subclasses never compare equal, even when all their shared fields
      // match.
      if (obj.GetType() != GetType()) return false;
      return Equals((ClosePositionParameterBase)obj);
    }

    public override int GetHashCode()
    {
      // Unchecked lets the repeated multiply by 397 wrap on overflow instead of throwing. Null
      // references contribute 0.
      unchecked
      {
        int hashCode = Position != null ? Position.GetHashCode() : 0;
        hashCode = (hashCode * 397) ^ (Method != null ? Method.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ VwapCalculationMode.GetHashCode();
        hashCode = (hashCode * 397) ^ CheckTolerance.GetHashCode();
        hashCode = (hashCode * 397) ^ DesiredVwap.GetHashCode();
        hashCode = (hashCode * 397) ^ CloseWithPositionId.GetHashCode();
        return hashCode;
      }
    }
  }
}
