using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    /// <summary>
    /// Average that weights each value 2 / (Periods + 1) against the average before it.
    /// </summary>
    public interface ExponentialMovingAverage : MovingAverage
    {
        DataSeries Result { get; }
    }
}
