using Core.Tools.System;

namespace Mobile.Domain.Drawings.Fillable;

/// <summary>
/// Provides last edited fillable drawing parameters
/// </summary>
public interface ILastEditedFillableDrawingParametersProvider : ILastEditedDrawingParametersProvider
{
    /// <summary>
    /// Fill color for the specified drawing type
    /// </summary>
    /// <param name="drawingType"></param>
    /// <returns></returns>
    Argb GetFillArgb(DrawingType drawingType);

    /// <summary>
    /// Fill opacity for the specified drawing type
    /// </summary>
    /// <param name="drawingType"></param>
    /// <returns></returns>
    int GetFillOpacity(DrawingType drawingType);

    /// <summary>
    /// Saves parameters
    /// </summary>
    /// <param name="drawingType"></param>
    /// <param name="argb"></param>
    /// <param name="lineWidth"></param>
    /// <param name="lineDash"></param>
    /// <param name="opacity"></param>
    /// <param name="fillColor"></param>
    /// <param name="fillOpacity"></param>
    void SaveParameters(DrawingType drawingType, Argb argb, int lineWidth, int lineDash, int opacity,
        Argb fillColor, int fillOpacity);
}
