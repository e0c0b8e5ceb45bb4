using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Chart.Options
{
    /// <summary>
    /// The full-screen page with the chart's options list.
    /// </summary>
    public interface IChartOptionsPageViewModel : IPageViewModel
    {
        IChartOptionListViewModel ChartOptionListViewModel { get; }
    }
}
