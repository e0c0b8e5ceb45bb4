/*
 * Describes a text box copy: an anchor point, a size in dp, font size and style, the text, and
 * colors with separate opacity percentages for text, border and background.
 */
using Mobile.Domain.Drawings.Text;
using Core.Tools.System;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadText : IUIThreadDrawing
{
    IPoint APoint { get; set; }
    double WidthInDp { get; set; }
    double HeightInDp { get; set; }
    int TextSize { get; set; }
    bool IsBold { get; set; }
    bool IsItalic { get; set; }
    string Text { get; set; }
    Argb TextArgb { get; set; }
    Argb BackgroundArgb { get; set; }
    int TextColorOpacityPercent { get; set; }
    int BorderOpacityPercent { get; set; }
    int BackgroundOpacityPercent { get; set; }
}
