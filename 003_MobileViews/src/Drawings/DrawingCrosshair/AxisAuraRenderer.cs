/*
 * Fills one rectangle on an axis strip between two pixel coordinates, using the given colour at
 * the active-dot alpha.
 */
using Core.Container;
using Core.Tools.System;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;

namespace Mobile.Views.Drawings.DrawingCrosshair;

/// <summary>
/// Shades the span a selected drawing covers on an axis strip in the drawing's colour, faded like
/// the halo of its lines.
/// </summary>
[Export<IAxisAuraRenderer>(InstanceKind.Single)]
public sealed class AxisAuraRenderer : IAxisAuraRenderer
{
    private readonly IChartDimensions _chartDimensions;

    public AxisAuraRenderer(IChartDimensions chartDimensions)
    {
        _chartDimensions = chartDimensions;
    }

    public void Render(in DrawingsRendererArgs drawingArgs, double startCoordinate, double endCoordinate, bool isXAxis, Argb argb)
    {
        var canvas = drawingArgs.PixelCanvas;
        // The endpoints may arrive in either order; sorting them keeps the rectangle's width or
        // height non-negative.
        var from = Math.Min(startCoordinate, endCoordinate);
        var to = Math.Max(startCoordinate, endCoordinate);

        // On the x axis the band runs from..to horizontally across the bottom strip of x-axis
        // height; otherwise it runs from..to vertically in the right strip of y-axis width.
        var bounds = isXAxis
            ? Bounds.CreateByRectCoordinates(from, canvas.Height - _chartDimensions.GetXAxisHeightInDiu().ToPixels(), to, canvas.Height)
            : Bounds.CreateByRectCoordinates(canvas.Width - _chartDimensions.GetYAxisWidthInDiu().ToPixels(), from, canvas.Width, to);

        var paintKey = new PaintKey(argb.WithAlpha(ActiveDotConstants.ActiveDotAlpha), fillType: FillType.Fill);
        canvas.DrawRect(in bounds, in paintKey);
    }
}
