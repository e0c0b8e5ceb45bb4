/*
 * Asynchronously shows the chart tutorial when it is needed, and returns a bool.
 */
namespace Mobile.ViewModels.Chart.FullScreenChart;

public interface IShowChartTutorialService
{
    Task<bool> ShowTutorialIfNeeded();
}
