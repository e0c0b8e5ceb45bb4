using Mobile.ViewModels.Chart.Drawings.DrawingModels.BoundingBox;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Ellipse;

/// <summary>
/// Rendering model of an ellipse drawing: the ellipse inscribed in the rectangle A–B–C–D, with a
/// handle dot at each corner of that rectangle.
/// </summary>
public interface IEllipseRenderingModel : IBoundingBoxRenderingModel
{
    IEllipseFrameShape EllipseFrameShape { get; }
}
