using Core.Container;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel;

/// <summary>
/// The full-screen chart's tools panel for SelectedToolsPanel.Crosshair; its interface asks for no members of its own.
/// </summary>
[Export(InstanceKind.NewInstance, typeof(IChartCrosshairToolsPanelViewModel))]
public sealed class ChartCrosshairToolsPanelViewModel : ViewModel, IChartCrosshairToolsPanelViewModel
{
}
