using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;

/// <summary>
/// The part that the Fibonacci retracement, time zones, fan and arc rendering models share: the
/// three-point pivot line and its two-point placement state.
/// </summary>
public interface IFibonacciPivotRenderingModel : IRenderingModel
{
    TwoPointsPlacementState PlacementState { get; set; }
    IThreePointsLineModel PivotLineModel { get; }
}
