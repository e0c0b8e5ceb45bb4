using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    /// <summary>
    /// Standard deviation of the last Periods values around their moving average.
    /// </summary>
    public interface StandardDeviation
    {
        DataSeries Result { get; }
    }
}
