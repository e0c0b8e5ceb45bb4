using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    /// <summary>
    /// Range of each bar: High - Low.
    /// </summary>
    public interface HighMinusLow
    {
        DataSeries Result { get; }
    }
}
