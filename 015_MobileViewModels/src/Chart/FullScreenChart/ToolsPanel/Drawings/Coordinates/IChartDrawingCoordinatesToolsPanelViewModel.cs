namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings.Coordinates;

/// <summary>
/// Tools panel that follows the selected drawing; built by IChartDrawingToolsPanelViewModelFactory.
/// </summary>
public interface IChartDrawingCoordinatesToolsPanelViewModel : IChartDrawingToolsPanelViewModel
{
}
