using Core.Binding.Core;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings.RiskReward;

/// <summary>
/// Tools panel that follows the selected drawing; built by IChartDrawingToolsPanelViewModelFactory.
/// </summary>
public interface IChartDrawingRiskRewardToolsPanelViewModel : IChartDrawingToolsPanelViewModel
{
    IMobileCommand OrderSettingsCommand { get; }

    IMobileCommand CalculationSettingsCommand { get; }

    IMobileCommand DrawingSettingsCommand { get; }

    IMobileCommand PlaceOrderCommand { get; }

    IMobileCommand RemoveCommand { get; }
}
