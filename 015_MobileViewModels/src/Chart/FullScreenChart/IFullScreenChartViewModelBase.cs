/*
 * Shared contract for the full-screen chart screen. It is navigated to with
 * FullScreenChartViewModelParameters, it can be initialized and it hides the action bar. It
 * exposes the chart, the tools panel, the sheet coordinator, the alerts panel and the connection
 * status.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.ActionBar;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.FullScreenChart;

public interface IFullScreenChartViewModelBase : INavigatableViewModelWithParameter<FullScreenChartViewModelParameters>, IInitializableViewModel, IHidesActionBar
{
    IChartViewModel ChartViewModel { get; }
    IChartToolsPanelViewModel ChartToolsPanelViewModel { get; }
    ConnectionStatusType ConnectionStatus { get; }
    IChartSheetViewModel ChartSheetViewModel { get; }
    IAlertsPanelViewModel AlertsPanelViewModel { get; }
}
