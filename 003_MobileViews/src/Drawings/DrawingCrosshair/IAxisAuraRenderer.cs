using Core.Tools.System;

namespace Mobile.Views.Drawings.DrawingCrosshair;

public interface IAxisAuraRenderer
{
    /// <summary>
    /// Highlights the part of an axis between two coordinates: x coordinates on the time axis when
    /// isXAxis, else y coordinates on the price axis.
    /// </summary>
    void Render(in DrawingsRendererArgs drawingArgs, double startCoordinate, double endCoordinate, bool isXAxis, Argb argb);
}
