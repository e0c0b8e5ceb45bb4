using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    /// <summary>
    /// Simple average of a simple average, so the middle of the window weighs most.
    /// </summary>
    public interface TriangularMovingAverage : MovingAverage
    {
        DataSeries Result { get; }
    }
}
