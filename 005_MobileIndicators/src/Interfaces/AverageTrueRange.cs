using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    /// <summary>
    /// Moving average of the true range.
    /// </summary>
    public interface AverageTrueRange
    {
        DataSeries Result { get; }
    }
}
