using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Triangle;

/// <summary>
/// Rendering model of a triangle drawing: its frame and a handle dot at each of its three corners.
/// </summary>
public interface ITriangleRenderingModel : IRenderingModel
{
    ITriangleFrameShape TriangleFrameShape { get; }
    IDotShape DotAShape { get; }
    IDotShape DotBShape { get; }
    IDotShape DotCShape { get; }

    /// <summary>
    /// Moves the three corners and the frame with them.
    /// </summary>
    void SetPoints(PixelCoordinates aPixelCoordinates, PixelCoordinates bPixelCoordinates, PixelCoordinates cPixelCoordinates);
}
