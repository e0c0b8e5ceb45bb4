using Core.Tools.System;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;

/// <summary>
/// Rendering model of a risk/reward drawing: the reward and risk zones (each with the line and
/// fill of its colour), the bubbles with their pips, the handle dots (A the top line, A1 the entry,
/// B the bottom line, C the right edge), the colour it is shown in, the order size it stands for
/// and the pixel step its levels snap to.
/// </summary>
public interface IRiskRewardRenderingModel : IRenderingModel
{
    IRectangleFrameShape RewardFrameShape { get; }
    IRectangleFrameShape RiskFrameShape { get; }
    IBubbleShape RewardBubbleShape { get; }
    IBubbleShape RiskBubbleShape { get; }
    IDotShape ADotShape { get; }
    IDotShape A1DotShape { get; }
    IDotShape BDotShape { get; }
    IDotShape CDotShape { get; }
    /// <summary>
    /// Right end of the entry line.
    /// </summary>
    IDotShape C1DotShape { get; }
    /// <summary>
    /// The line whose drag is checked against the valid sizes.
    /// </summary>
    RiskRewardMovingLineType InvalidSizeMovingLineType { get; set; }
    Argb DominantColor { get; }
    decimal Size { get; set; }
    bool IsReadyForRendering { get; set; }
    RiskRewardValidSizeYCoordinates ValidSizeYCoordinates { get; set; }
    double MinStepFromMiddleLine { get; set; }
    OnePointPlacementState PlacementState { get; set; }
    /// <summary>
    /// The chart's symbol, whose pips the bubbles show.
    /// </summary>
    IChartSymbolWrapper ChartSymbolWrapper { get; }
}
