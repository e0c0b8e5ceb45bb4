using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    /// <summary>
    /// Linear regression line of the last Periods values, projected one bar ahead.
    /// </summary>
    public interface TimeSeriesMovingAverage : MovingAverage
    {
        DataSeries Result { get; }
    }
}
