/*
 * Extends MovingAverage and declares its own get-only DataSeries Result for the weighted values.
 */
using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    public interface WeightedMovingAverage : MovingAverage
    {
        DataSeries Result { get; }
    }
}
