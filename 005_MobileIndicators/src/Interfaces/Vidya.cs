using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    /// <summary>
    /// Exponential average whose speed follows the volatility of the source.
    /// </summary>
    public interface Vidya : MovingAverage
    {
        DataSeries Result { get; }
    }
}
