/*
 * Draws text wrapped inside a rectangle on an Android canvas. The bounds are normalized, and the
 * number of lines comes from their height. On API 23 and later a StaticLayout with indents, an end
 * ellipsis and that line limit is used; older APIs use a plain layout. The canvas is moved to the
 * rectangle, clipped to it and restored afterwards.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Core.Tools.Extensions;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;
using Mobile.Droid.miriNex.Services.Cache;
using Math = System.Math;

namespace Mobile.Droid.miriNex.CanvasImplementation;

public class MultilineTextOnCanvasRenderer
{
    public static void Draw(Canvas androidCanvas, string text, Bounds bounds, in PaintKey paintKey)
    {
        double linesExtension = 12.ToPixels();
        // Left and right are ordered, and the larger and smaller vertical edges each move inward
        // by 12.ToPixels().
        bounds = Bounds.CreateByRectCoordinates(Math.Min(bounds.Left, bounds.Right), Math.Max(bounds.Top, bounds.Bottom) - linesExtension, Math.Max(bounds.Right, bounds.Left), Math.Min(bounds.Bottom, bounds.Top) + linesExtension);

        // The cast throws InvalidCastException if the cache returns a Paint that is not a
        // TextPaint.
        var paint = (TextPaint) PaintCache.Instance.GetImmutablePaint(in paintKey);

        StaticLayout staticLayout;
        var linesCount = GetLinesCount(bounds.Top, bounds.Bottom, paintKey);
        
        if ((int) Build.VERSION.SdkInt >= 23)
        {
            var width = Math.Abs(bounds.Right - bounds.Left);
            var padding = 15.ToPixels();
			
            staticLayout = StaticLayout.Builder.Obtain(text, 0, text.Length, paint, checked((int) width))
                .SetIndents(new[] { checked((int)padding) }, new[] { checked((int)padding) })
                .SetEllipsize(TextUtils.TruncateAt.End)
                .SetMaxLines(linesCount)
                .Build();
        }
        else
        {
            // The width is the measured width of the text, so there is no wrapping width, indent,
            // ellipsis or line limit; only the clip below bounds it.
            staticLayout = new StaticLayout(text, paint, checked((int) paint.MeasureText(text)), Android.Text.Layout.Alignment.AlignNormal, 1, 0, false);
        }

        androidCanvas.Save();
        androidCanvas.Translate(Math.Min(bounds.Left, bounds.Right).ToFloat(), Math.Min(bounds.Bottom, bounds.Top).ToFloat());
        androidCanvas.ClipRect(0, 0, bounds.Width.ToFloat(), Math.Abs(bounds.Height).ToFloat());
        staticLayout.Draw(androidCanvas);
        androidCanvas.Restore();
    }

    private static int GetLinesCount(double top, double bottom, in PaintKey paintKey)
    {
        // For example, a 100 pixel span with text size 20 and a 10 pixel gap gives 100 / 30 =
        // 3.33, which truncates to 3 lines.
        return checked((int) (Math.Abs(top - bottom) / (paintKey.TextSize + 5.ToPixels())));
    }
}
