using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    /// <summary>
    /// Change per bar of the linear regression line of the last Periods values.
    /// </summary>
    public interface LinearRegressionSlope
    {
        DataSeries Result { get; }
    }
}
