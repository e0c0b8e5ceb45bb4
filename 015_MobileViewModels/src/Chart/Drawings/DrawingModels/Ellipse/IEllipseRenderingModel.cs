using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Ellipse;

/// <summary>
/// Rendering model of an ellipse drawing: the ellipse inscribed in the rectangle A–B–C–D, with a
/// handle dot at each corner of that rectangle.
/// </summary>
public interface IEllipseRenderingModel : IRenderingModel
{
    IEllipseFrameShape EllipseFrameShape { get; }
    IDotShape ADotShape { get; }
    IDotShape BDotShape { get; }
    IDotShape CDotShape { get; }
    IDotShape DDotShape { get; }

    /// <summary>
    /// Moves the frame to the opposite corners A and C; B and D follow from them.
    /// </summary>
    void SetCorners(PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates);
}
