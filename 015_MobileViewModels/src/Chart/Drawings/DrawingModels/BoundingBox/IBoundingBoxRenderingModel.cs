using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.BoundingBox;

/// <summary>
/// Rendering model of a drawing spanned by a bounding box A–B–C–D (rectangle, ellipse): its frame
/// and a handle dot at each corner of the box.
/// </summary>
public interface IBoundingBoxRenderingModel : IRenderingModel
{
    IBoundingBoxFrameShape FrameShape { get; }
    IDotShape ADotShape { get; }
    IDotShape BDotShape { get; }
    IDotShape CDotShape { get; }
    IDotShape DDotShape { get; }

    /// <summary>
    /// Moves the frame to the opposite corners A and C; B and D follow from them.
    /// </summary>
    void SetCorners(PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates);
}
