using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Panels.ScalePrecision
{
    /// <summary>
    /// The number of decimals prices of a panel are shown with.
    /// </summary>
    public interface IScalePrecisionValueSource : IValueSource<int>, IDisposable
    {
    }
}
