using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciFan;

/// <summary>
/// Rendering model of a Fibonacci fan: the pivot line and the fan lines through the price and the
/// time levels, the bands between them shaded at OpacityPercent.
/// </summary>
public interface IFibonacciFanRenderingModel : IRenderingModel
{
    IThreePointsLineModel PivotLineModel { get; }
    ILevelRenderingModel[] PriceLevels { get; set; }
    ILevelRenderingModel[] TimeLevels { get; set; }
    int OpacityPercent { get; set; }
}
