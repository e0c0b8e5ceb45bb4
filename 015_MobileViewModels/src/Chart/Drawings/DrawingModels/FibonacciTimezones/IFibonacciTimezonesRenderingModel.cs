using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciTimezones;

/// <summary>
/// Rendering model of Fibonacci time zones: the pivot line and the vertical levels, the bands
/// between them shaded at OpacityPercent.
/// </summary>
public interface IFibonacciTimezonesRenderingModel : IRenderingModel
{
    IThreePointsLineModel PivotLineModel { get; }
    IFibonacciTimezonesLevelRenderingModel[] Levels { get; set; }
    int OpacityPercent { get; set; }
}
