using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    /// <summary>
    /// Mean of the last Periods values.
    /// </summary>
    public interface SimpleMovingAverage : MovingAverage
    {
        DataSeries Result { get; }
    }
}
