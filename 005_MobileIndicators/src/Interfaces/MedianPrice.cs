using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    /// <summary>
    /// Middle of each bar: (High + Low) / 2.
    /// </summary>
    public interface MedianPrice
    {
        DataSeries Result { get; }
    }
}
