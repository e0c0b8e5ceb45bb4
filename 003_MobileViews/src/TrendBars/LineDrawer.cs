/*
 * Base for line charts: draws one antialiased stroke through the Close points from
 * LineChartTools.GetPoints, in a color that each subclass passes to the constructor.
 */
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.ViewModels.Extensions;

namespace Mobile.Views.TrendBars
{
    public abstract class LineDrawer : Mobile.Views.TrendBars.ITrendBarsDrawer
    {
        private const int LineWidthInDiu = 1;

        private readonly Mobile.Views.Canvas.PaintKey _paintKey;

        public LineDrawer(Core.Tools.System.Argb lineArgb)
        {
            // The paint key is built once here, with a width of one unit converted by ToPixels,
            // and every Draw call reuses it.
            float width = 1.ToPixels().ToFloat();
            _paintKey = new Mobile.Views.Canvas.PaintKey(lineArgb, width, Mobile.Views.Canvas.FillType.Stroke, useAntialiasing: true);
        }

        public void Draw(in Mobile.Views.TrendBars.DrawingArgs drawingArgs)
        {
            Mobile.Views.Canvas.IPixelCanvas canvas = drawingArgs.Canvas;
            Core.Tools.Chart.PointF[] points = Mobile.Views.TrendBars.LineChartTools.GetPoints(in drawingArgs);
            // An empty point array is skipped instead of being passed to the canvas as an empty
            // path.
            if (points.Length == 0)
            {
                return;
            }
            canvas.DrawPath(points, _paintKey);
        }

        void Mobile.Views.TrendBars.ITrendBarsDrawer.Draw(in Mobile.Views.TrendBars.DrawingArgs drawingArgs) { Draw(in drawingArgs); }
    }
}
