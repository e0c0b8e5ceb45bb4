using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    /// <summary>
    /// Wilder's smoothing: each step moves 1 / Periods of the way to the new value.
    /// </summary>
    public interface WellesWilderSmoothing : MovingAverage
    {
        DataSeries Result { get; }
    }
}
