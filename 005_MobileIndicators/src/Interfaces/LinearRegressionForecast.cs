using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    /// <summary>
    /// Value of the linear regression line of the last Periods values at the current bar.
    /// </summary>
    public interface LinearRegressionForecast
    {
        DataSeries Result { get; }
    }
}
