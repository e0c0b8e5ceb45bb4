/*
 * Converts a rectangle point position into the sheet icon or the localized label for that corner.
 * Each of the four positions maps to exactly one value, and any other value throws
 * ArgumentOutOfRangeException.
 */
using System;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RectangleSettings;

public static class RectanglePointPositionExtensions
{
    /// <summary>
    /// The rectangle coordinate settings use this icon to show which corner a point currently
    /// occupies.
    /// </summary>
    public static SheetDrawingParameterIcon ToIcon(this RectanglePointPosition pointPosition)
        => pointPosition switch
           {
               RectanglePointPosition.TopLeft => SheetDrawingParameterIcon.CoordinateRectangleTopLeft,
               RectanglePointPosition.TopRight => SheetDrawingParameterIcon.CoordinateRectangleTopRight,
               RectanglePointPosition.BottomLeft => SheetDrawingParameterIcon.CoordinateRectangleBottomLeft,
               RectanglePointPosition.BottomRight => SheetDrawingParameterIcon.CoordinateRectangleBottomRight,
               _ => throw new ArgumentOutOfRangeException(nameof(pointPosition), pointPosition, null)
           };

    /// <summary>
    /// The rectangle coordinates header puts this label inside the parentheses of its name.
    /// </summary>
    public static string ToLocalizedString(this RectanglePointPosition pointPosition)
        => pointPosition switch
           {
               RectanglePointPosition.TopLeft => MobileStrings.TopLeft,
               RectanglePointPosition.TopRight => MobileStrings.TopRight,
               RectanglePointPosition.BottomLeft => MobileStrings.BottomLeft,
               RectanglePointPosition.BottomRight => MobileStrings.BottomRight,
               _ => throw new ArgumentOutOfRangeException(nameof(pointPosition), pointPosition, null)
           };
}
