/*
 * Keeps two read-write flags that hold the chart tutorial's shown and deferred state.
 */
namespace Mobile.ViewModels.Chart.FullScreenChart;

public interface IChartTutorialPersistenceService
{
    bool IsShown { get; set; }
    bool IsPressedLaterInCurrentApplicationSession { get; set; }
}
