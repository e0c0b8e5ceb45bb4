using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings.RiskReward;

/// <summary>
/// Checks a risk/reward drawing before the tools panel places its order.
/// </summary>
public interface IChartDrawingToolsPanelRiskRewardValidationService
{
    /// <summary>
    /// The order size that the drawing's size stands for (in the symbol's size kind), or null when
    /// no order may be placed from it: no entry price, or a size outside the symbol's limits.
    /// </summary>
    Size? GetValidOrderSize(IMainThreadRiskRewardDrawing drawing, ISymbol symbol);
}
