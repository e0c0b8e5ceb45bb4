/*
 * Text drawing used from the main thread: an anchored box with its width and height in dp, its
 * text and font style, and three colours for text, border and background. Each colour has an
 * opacity percent and read-only minimum and maximum bounds.
 */
using Core.Tools.System;

namespace Mobile.Domain.Drawings.Text;

public interface IMainThreadText : IMainThreadDrawing
{
    IPoint TopLeftPoint { get; }
    double WidthInDp { get; set; }
    double HeightInDp { get; set; }
    string Text { get; set; }
    int TextSize { get; set; }
    bool IsItalic { get; set; }
    bool IsBold { get; set; }

    Argb TextArgb { get; set; }
    int TextColorOpacityPercent { get; set; }
    int MinTextOpacity { get; }
    int MaxTextOpacity { get; }
            
            
    Argb BorderArgb { get; set; }
    int BorderOpacityPercent { get; set; }
    int MinBorderOpacity { get; }
    int MaxBorderOpacity { get; }

    Argb BackgroundArgb { get; set; }
    int BackgroundColorOpacityPercent { get; set; }
    int MinBackgroundOpacity { get; }
    int MaxBackgroundOpacity { get; }
}
