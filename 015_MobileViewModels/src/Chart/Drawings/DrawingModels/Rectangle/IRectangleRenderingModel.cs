using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Rectangle;

/// <summary>
/// Rendering model of a rectangle drawing: the rectangle A–B–C–D with a handle dot at each corner.
/// </summary>
public interface IRectangleRenderingModel : IRenderingModel
{
    IRectangleFrameShape RectangleFrameShape { get; }
    IDotShape ADotShape { get; }
    IDotShape BDotShape { get; }
    IDotShape CDotShape { get; }
    IDotShape DDotShape { get; }
}
