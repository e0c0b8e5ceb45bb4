using System;
using Android.Graphics;
using Mobile.ViewModels.Extensions;
using PointF = Core.Tools.Chart.PointF;

namespace Mobile.Droid.miriNex.Extensions
{
    /// <summary>
    /// Line-chart drawing on an Android canvas: the area under a line filled with a vertical
    /// gradient, and the line itself, in full or up to a fraction of its length.
    /// </summary>
    public static class CanvasExtensions
    {
        private const float StrokeWidthInDiu = 1.5f;

        /// <summary>
        /// Fills the area between the line and the bottom of the canvas. The gradient runs from the
        /// start colour at the line's highest point to the stop colour at the bottom; alpha (0-255)
        /// applies to the whole fill.
        /// </summary>
        public static void DrawGradient(this Canvas canvas, PointF[] points, Color gradientStart, Color gradientStop, int alpha)
        {
            if (points == null || points.Length == 0)
                return;

            float bottom = canvas.Height;
            var top = bottom;
            foreach (var point in points)
                top = Math.Min(top, point.Y);

            using var path = new Path();
            path.MoveTo(points[0].X, bottom);
            foreach (var point in points)
                path.LineTo(point.X, point.Y);
            path.LineTo(points[^1].X, bottom);
            path.Close();

            using var paint = new Paint { AntiAlias = true };
            paint.SetStyle(Paint.Style.Fill);
            paint.SetShader(new LinearGradient(0, top, 0, bottom, new int[] { gradientStart, gradientStop }, null, Shader.TileMode.Clamp));
            paint.Alpha = alpha;
            canvas.DrawPath(path, paint);
        }

        public static void DrawStroke(this Canvas canvas, PointF[] points, Color color)
        {
            DrawAnimatedStroke(canvas, points, color, 1);
        }

        /// <summary>
        /// Draws the line from its first point up to the given fraction (0 to 1) of its length; the
        /// last segment is cut where that length ends.
        /// </summary>
        public static void DrawAnimatedStroke(this Canvas canvas, PointF[] points, Color color, float lengthFraction)
        {
            if (points == null || points.Length == 0 || lengthFraction <= 0)
                return;

            var totalLength = 0f;
            for (var i = 1; i < points.Length; i++)
                totalLength += Distance(points[i - 1], points[i]);

            var remaining = totalLength * Math.Min(lengthFraction, 1);

            using var path = new Path();
            path.MoveTo(points[0].X, points[0].Y);
            for (var i = 1; i < points.Length; i++)
            {
                var segment = Distance(points[i - 1], points[i]);
                if (segment >= remaining)
                {
                    var part = segment == 0 ? 0 : remaining / segment;
                    path.LineTo(points[i - 1].X + (points[i].X - points[i - 1].X) * part,
                        points[i - 1].Y + (points[i].Y - points[i - 1].Y) * part);
                    break;
                }

                path.LineTo(points[i].X, points[i].Y);
                remaining -= segment;
            }

            using var paint = new Paint { AntiAlias = true, Color = color, StrokeWidth = StrokeWidthInDiu.ToPixelsFloat() };
            paint.SetStyle(Paint.Style.Stroke);
            canvas.DrawPath(path, paint);
        }

        private static float Distance(PointF a, PointF b)
        {
            var dx = b.X - a.X;
            var dy = b.Y - a.Y;
            return MathF.Sqrt(dx * dx + dy * dy);
        }
    }
}
