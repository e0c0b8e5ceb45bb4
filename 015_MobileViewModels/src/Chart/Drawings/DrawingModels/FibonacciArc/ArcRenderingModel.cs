using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciArc;

/// <summary>
/// One Fibonacci arc level: the arc and its label. Neither shape can be dragged; positions are set
/// from outside.
/// </summary>
public sealed class ArcRenderingModel(double percentage) : IArcRenderingModel
{
    public double Percentage { get; } = percentage;
    public bool IsVisible { get; set; }
    public IArcShape ArcShape { get; } = new ArcShape();
    public ITextShape TextShape { get; } = new TextShape(ShapeMovingInteractionKind.None);
}
