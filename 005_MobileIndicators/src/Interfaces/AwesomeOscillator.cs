using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    /// <summary>
    /// Difference of the 5 and 34 bar simple averages of the median price.
    /// </summary>
    public interface AwesomeOscillator
    {
        DataSeries Result { get; }
    }
}
