using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    /// <summary>
    /// Value of the linear regression line of the last Periods values at the oldest bar of the window.
    /// </summary>
    public interface LinearRegressionIntercept
    {
        DataSeries Result { get; }
    }
}
