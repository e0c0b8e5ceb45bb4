/*
 * Remembers line styling per drawing type. Dash, width, color and opacity are read back one by one
 * but saved together, and opacity defaults to 0 when omitted.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings.Selection;

namespace Mobile.Domain.Drawings
{
    public interface ILastEditedDrawingParametersProvider
    {
        int GetLineDash(DrawingType drawingType);
        int GetLineWidth(DrawingType drawingType);
        Argb GetArgb(DrawingType drawingType);
        int GetOpacity(DrawingType drawingType);
        void SaveLineParameters(DrawingType drawingType, Argb argb, int lineWidth, int lineDash, int opacity = 0);
    }
}
