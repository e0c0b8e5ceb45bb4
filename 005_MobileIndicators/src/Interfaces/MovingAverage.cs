using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    /// <summary>
    /// A moving average of a source series.
    /// </summary>
    public interface MovingAverage
    {
        DataSeries Result { get; }
    }
}
