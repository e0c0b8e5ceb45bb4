using Core.Tools.System;
using Mobile.Domain.Geometry;

namespace Mobile.Views.Drawings.ShapeRenderers;

public interface IActiveDotRenderer
{
    /// <summary>
    /// Draws the handle of a point being dragged, centred on the given pixel.
    /// </summary>
    void Render(in DrawingsRendererArgs drawingArgs, PixelCoordinates pixelCoordinates, Argb argb);
}
