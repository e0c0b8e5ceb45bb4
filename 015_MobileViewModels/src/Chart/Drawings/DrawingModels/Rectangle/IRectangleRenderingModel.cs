using Mobile.Domain.Geometry;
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

    /// <summary>
    /// Moves the frame to the opposite corners A and C; B and D follow from them.
    /// </summary>
    void SetCorners(PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates);
}
