/*
 * Adds IPixelCanvas helpers that turn a pair of endpoints or a PixelCoordinates value into the
 * canvas's own drawing calls, plus a quick test of whether a shape's bounds overlap the canvas
 * area.
 */
using Core.Tools.Chart;
using Core.Tools.Extensions;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.Views.Canvas;

namespace Mobile.Views.Extensions
{
    public static class PixelCanvasExtensions
    {
        public static void DrawPath(this Mobile.Views.Canvas.IPixelCanvas canvas, float x0, float y0, float x1, float y1, in Mobile.Views.Canvas.PaintKey paintKey)
        {
            // Wraps the two endpoints in a two-element array so a single segment goes through the
            // same path call as a multi-point line.
            Core.Tools.Chart.PointF[] points = new Core.Tools.Chart.PointF[2]
            {
                new Core.Tools.Chart.PointF(x0, y0),
                new Core.Tools.Chart.PointF(x1, y1)
            };
            canvas.DrawPath(points, in paintKey);
        }

        public static void DrawCircle(this Mobile.Views.Canvas.IPixelCanvas canvas, Mobile.Domain.Geometry.PixelCoordinates point, float radius, in Mobile.Views.Canvas.PaintKey paintKey)
        {
            canvas.DrawCircle(point.X.ToFloat(), point.Y.ToFloat(), radius, in paintKey);
        }

        /// <summary>
        /// Checks if the shape is visible on the canvas
        /// </summary>
        /// <param name="canvas">Canvas</param>
        /// <param name="shapeBoundary">Bounds of the shape</param>
        /// <returns>True if the shape is visible on the canvas</returns>
        public static bool IsVisibleOnCanvas(this Mobile.Views.Canvas.IPixelCanvas canvas, Bounds shapeBoundary)
        {
            // Edges that only touch the canvas count as visible: Right exactly 0 or Left exactly
            // Width still returns true, and NaN edges fail every comparison, so they also count as
            // visible.
            return !(shapeBoundary.Right < 0.0) &&
                !(shapeBoundary.Bottom < 0.0) &&
                !(shapeBoundary.Left > canvas.Width) &&
                !(shapeBoundary.Top > canvas.Height);
        }
    }
}
