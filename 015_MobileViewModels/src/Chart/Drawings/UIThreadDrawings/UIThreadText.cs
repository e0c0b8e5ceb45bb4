/*
 * A UI-thread text box anchored at one point, with its width and height in dp given at
 * construction. Font, text, colours and opacities are assigned afterwards.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings.Text;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public sealed class UIThreadText : UIThreadDrawingBase, IUIThreadText
{
    public UIThreadText(string drawingId, string? originalDrawingId, IPoint startPoint, double widthInDp, double heightInDp, bool isPrototype)
        : base(drawingId, originalDrawingId, UIThreadDrawingType.TextDrawing, isPrototype)
    {
        APoint = startPoint;
        WidthInDp = widthInDp;
        HeightInDp = heightInDp;
    }

    public IPoint APoint { get; set; }
    public double WidthInDp { get; set; }
    public double HeightInDp { get; set; }
    /// <summary>
    /// TextSize and all opacity percentages read 0 until set.
    /// </summary>
    public int TextSize { get; set; }
    public bool IsBold { get; set; }
    public bool IsItalic { get; set; }
    /// <summary>
    /// Text starts as an empty string rather than null, so it can be measured or drawn before any
    /// text arrives.
    /// </summary>
    public string Text { get; set; } = string.Empty;
    public Argb TextArgb { get; set; }
    public Argb BackgroundArgb { get; set; }
    public int TextColorOpacityPercent { get; set; }
    public int BorderOpacityPercent { get; set; }
    public int BackgroundOpacityPercent { get; set; }
}
