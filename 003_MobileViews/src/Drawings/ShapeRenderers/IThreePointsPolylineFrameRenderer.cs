using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;

namespace Mobile.Views.Drawings.ShapeRenderers;

public interface IThreePointsPolylineFrameRenderer
{
    /// <summary>
    /// Draws the open polyline A–B–C with the given line parameters.
    /// </summary>
    void Render(LineParameters lineParameters, PixelCoordinates a, PixelCoordinates b, PixelCoordinates c,
        in DrawingsRendererArgs drawingArgs, bool isSelected, bool isLocked);
}
