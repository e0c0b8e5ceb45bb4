/*
 * Draws a fan of segments that join each point to the rightmost point. Each segment is drawn
 * twice: first as a round-capped aura seven bar widths wide, then as a line one bar width wide
 * without antialiasing.
 */
using Core.Tools.Chart;
using Core.Tools.System;
using Mobile.Domain.Drawings.Geometry;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;

namespace Mobile.Views.ClosingDealChart;

public static class ClosingDealChartLineDrawer
{
    public static void Draw(
        double barWidthInPixels,
        IPixelCanvas canvas,
        PointF[] pointFs,
        Argb argb,
        Argb auraArgb)
    {
        if (pointFs.Length == 0)
            return;

        // OrderBy is stable, so among points that share the largest X, the last one in input order
        // becomes the end point.
        var rightMostPoint = pointFs.OrderBy(p => p.X).Last();

        foreach (var start in pointFs)
        {
            // A point matching the end point would give a zero-length segment, so it is skipped. A
            // one-point array therefore draws nothing.
            if (start.Equal(rightMostPoint))
                continue;

            DrawAura(barWidthInPixels, canvas, start, rightMostPoint, auraArgb);
            DrawLine(canvas, start, rightMostPoint, barWidthInPixels, argb);
        }
    }

    private static void DrawAura(
        double barWidthInPixels,
        IPixelCanvas pixelCanvas,
        PointF start,
        PointF end,
        Argb auraArgb)
    {
        const float strokeWidth = 7f;
        const float textSize = 0f;
        const bool antiAlias = true;
        const FillType fillType = FillType.Stroke;

        // Example: a bar width of 2 px gives a 14 px aura stroke.
        var paintKey = new PaintKey(
            auraArgb,
            (float)(barWidthInPixels * strokeWidth),
            fillType,
            antiAlias,
            textSize,
            cap: Cap.Round);

        pixelCanvas.DrawLine(start.X, start.Y, end.X, end.Y, in paintKey);
    }

    private static void DrawLine(IPixelCanvas canvas, PointF start, PointF end, double barWidthInPixels, Argb argb)
    {
        canvas.DrawLine(start.X, start.Y, end.X, end.Y, new PaintKey(argb, (float)barWidthInPixels, antiAlias: false));
    }
}
