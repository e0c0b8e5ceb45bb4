/*
 * Maps each SheetDrawingParameterIcon to the drawable id of its tab through the single Instance,
 * built by a private constructor. Most values have an ic_sheet drawable of their own. Color and
 * Options use the ChartOptionSheet drawables instead, and Magnet reuses the strong magnet
 * drawable. A value without an arm throws ArgumentOutOfRangeException, so a new parameter icon
 * needs a new arm here.
 */
using System;
using Core.Binding.Converters;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// The drawable of a drawing parameter's tab in the drawing parameters sheet.
/// </summary>
public sealed class SheetDrawingParameterIconToImageIdConverter : ValueConverter<SheetDrawingParameterIcon, int>
{
    public static readonly SheetDrawingParameterIconToImageIdConverter Instance = new();

    private SheetDrawingParameterIconToImageIdConverter()
    {
    }

    /// <summary>
    /// The converter parameter is ignored.
    /// </summary>
    protected override int TypedConvert(SheetDrawingParameterIcon value, object parameter)
    {
        // Coordinates A, B and C and the four rectangle corners each have a separate drawable.
        // Magnet maps to ic_magnet_strong, the same drawable MagnetTypeToImageIdConverter gives
        // MagnetType.Strong. Changing that image therefore changes this tab's icon too.
        return value switch
        {
            SheetDrawingParameterIcon.CoordinateA => Resource.Drawable.ic_sheet_coordinate_a,
            SheetDrawingParameterIcon.CoordinateB => Resource.Drawable.ic_sheet_coordinate_b,
            SheetDrawingParameterIcon.CoordinateC => Resource.Drawable.ic_sheet_coordinate_c,
            SheetDrawingParameterIcon.CoordinateRectangleTopLeft => Resource.Drawable.ic_sheet_coordinate_top_left,
            SheetDrawingParameterIcon.CoordinateRectangleTopRight => Resource.Drawable.ic_sheet_coordinate_top_right,
            SheetDrawingParameterIcon.CoordinateRectangleBottomLeft => Resource.Drawable.ic_sheet_coordinate_bottom_left,
            SheetDrawingParameterIcon.CoordinateRectangleBottomRight => Resource.Drawable.ic_sheet_coordinate_bottom_right,
            SheetDrawingParameterIcon.Distance => Resource.Drawable.ic_sheet_distance,
            SheetDrawingParameterIcon.Color => Resource.Drawable.ChartOptionSheetIcColorsNew,
            SheetDrawingParameterIcon.BorderColor => Resource.Drawable.ic_sheet_border_color,
            SheetDrawingParameterIcon.BackgroundColor => Resource.Drawable.ic_sheet_background_color,
            SheetDrawingParameterIcon.Text => Resource.Drawable.ic_sheet_text,
            SheetDrawingParameterIcon.TextSize => Resource.Drawable.ic_sheet_text_size,
            SheetDrawingParameterIcon.Bold => Resource.Drawable.ic_sheet_bold,
            SheetDrawingParameterIcon.Italic => Resource.Drawable.ic_sheet_italic,
            SheetDrawingParameterIcon.Options => Resource.Drawable.ChartOptionSheetIcSettingsNew,
            SheetDrawingParameterIcon.Levels => Resource.Drawable.ic_sheet_levels,
            SheetDrawingParameterIcon.Magnet => Resource.Drawable.ic_magnet_strong,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null),
        };
    }
}
