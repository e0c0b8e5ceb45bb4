using Core.Tools.System;

namespace Mobile.Domain.Drawings.Text;

/// <summary>
/// Provides last edited text drawing parameters
/// </summary>
public interface ILastEditedTextDrawingParametersProvider
{
    /// <summary>
    /// Gets border color
    /// </summary>
    /// <returns></returns>
    Argb GetBorderArgb();

    /// <summary>
    /// Gets border opacity
    /// </summary>
    /// <returns></returns>
    int GetBorderOpacity();


    /// <summary>
    /// Gets text color
    /// </summary>
    /// <returns></returns>
    Argb GetTextArgb();

    /// <summary>
    /// Gets background color
    /// </summary>
    /// <returns></returns>
    Argb GetBackgroundArgb();
            
            
    /// <summary>
    /// Gets text opacity
    /// </summary>
    /// <returns></returns>
    int GetTextOpacity();
            
    /// <summary>
    /// Gets background opacity
    /// </summary>
    /// <returns></returns>
    int GetBackgroundOpacity();


    /// <summary>
    ///  text size
    /// </summary>
    /// <returns></returns>
    int GetTextSize();

    /// <summary>
    /// Argument order differs from the getters: border, then text, then background, each colour
    /// followed by its opacity, then text size. Adjacent ints of the same type compile silently
    /// when swapped.
    /// </summary>
    void SaveParameters(Argb borderArgb, int borderColorOpacity, Argb textDrawingTextArgb,
        int textDrawingTextColorOpacity, Argb textDrawingBackgroundArgb,
        int textDrawingBackgroundColorOpacity, int textDrawingTextSize);
}
