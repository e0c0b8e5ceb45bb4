using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciTimezones;

/// <summary>
/// One vertical line of Fibonacci time zones with its label. Neither shape can be dragged; positions
/// are set from outside.
/// </summary>
public sealed class FibonacciTimezonesLevelRenderingModel(double percentage, IIsLineTappedService isLineTappedService)
    : IFibonacciTimezonesLevelRenderingModel
{
    public double Percentage { get; } = percentage;
    public ILineShape LineShape { get; } = new LineShape(isLineTappedService, ShapeMovingInteractionKind.None);
    public ITextShape TextShape { get; } = new TextShape(ShapeMovingInteractionKind.None);
    public bool IsVisible { get; set; }
}
