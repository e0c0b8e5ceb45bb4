/*
 * Describes the tools panel shown with the full-screen chart. SelectedToolsPanel reports which
 * panel is active, and the interface exposes a separate view model for the crosshair, main,
 * position, order, drawing-coordinates, risk-reward and price-alert panels. The value comes from
 * IThreadSafeChartContext.SelectedToolsPanelContext, which the factory passes in, and None aliases
 * Main. Initialize takes the same screen parameters as the sheet coordinator.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel;
using Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings.Coordinates;
using Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings.RiskReward;

namespace Mobile.ViewModels.Chart.FullScreenChart;

public interface IChartToolsPanelViewModel : IViewModel
{
    SelectedToolsPanel SelectedToolsPanel { get; }
    IChartCrosshairToolsPanelViewModel ChartCrosshairToolsPanelViewModel { get; }
    IChartMainToolsPanelViewModel ChartMainToolsPanelViewModel { get; }
    IChartPositionToolsPanelViewModel ChartPositionToolsPanelViewModel { get; }
    IChartOrderToolsPanelViewModel ChartOrderToolsPanelViewModel { get; }
    IChartDrawingCoordinatesToolsPanelViewModel ChartDrawingCoordinatesToolsPanelViewModel { get; }
    IChartDrawingRiskRewardToolsPanelViewModel ChartDrawingRiskRewardToolsPanelViewModel { get; }
    IChartPriceAlertsToolsPanelViewModel ChartPriceAlertsToolsPanelViewModel { get; }

    void Initialize(FullScreenChartViewModelParameters fullScreenChartViewModelParameters);
}
