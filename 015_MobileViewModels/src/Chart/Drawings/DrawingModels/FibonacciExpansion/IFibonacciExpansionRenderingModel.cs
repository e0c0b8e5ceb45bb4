using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciExpansion;

/// <summary>
/// Rendering model of a Fibonacci expansion: the A–B–C frame and one horizontal level per
/// percentage, the bands between levels shaded at OpacityPercent.
/// </summary>
public interface IFibonacciExpansionRenderingModel : IRenderingModel
{
    IFibonacciExpansionFrameShape FrameShape { get; }
    ILevelRenderingModel[] Levels { get; set; }
    int OpacityPercent { get; set; }
}
