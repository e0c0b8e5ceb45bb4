using Mobile.ViewModels.Chart.Drawings.DrawingModels.BoundingBox;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Rectangle;

/// <summary>
/// Rendering model of a rectangle drawing: the rectangle A–B–C–D with a handle dot at each corner.
/// </summary>
public interface IRectangleRenderingModel : IBoundingBoxRenderingModel
{
    IRectangleFrameShape RectangleFrameShape { get; }
}
