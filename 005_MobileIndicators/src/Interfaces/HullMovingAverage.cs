using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    /// <summary>
    /// Hull's low-lag average built from weighted averages.
    /// </summary>
    public interface HullMovingAverage : MovingAverage
    {
        DataSeries Result { get; }
    }
}
