using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    /// <summary>
    /// Wilder's directional movement: the average directional index and the plus and minus
    /// directional indicators.
    /// </summary>
    public interface DirectionalMovementSystem
    {
        DataSeries ADX { get; }

        DataSeries DIPlus { get; }

        DataSeries DIMinus { get; }
    }
}
