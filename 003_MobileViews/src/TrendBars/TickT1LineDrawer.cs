/*
 * Draws single-tick data as two antialiased lines, one through the real bid points and one through
 * the real ask points that LineChartTools.GetRealPoints returns.
 */
using System.Linq;
using Core.Tools.Chart;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Extensions;

namespace Mobile.Views.TrendBars
{
    internal class TickT1LineDrawer : Mobile.Views.TrendBars.ITrendBarsDrawer
    {
        private readonly Mobile.Views.Canvas.PaintKey _askPaintKey;

        private readonly Mobile.Views.Canvas.PaintKey _bidPaintKey;

        public TickT1LineDrawer(Mobile.ViewModels.Chart.Colors.IChartColorConfiguration chartColorConfiguration)
        {
            Core.Tools.System.Argb bidLineArgb = chartColorConfiguration.TickT1LinesBidChartStroke;
            Core.Tools.System.Argb askLineArgb = chartColorConfiguration.TickT1LinesAskChartStroke;
            // Both paint keys share a width of one unit converted through ToPixels and differ only
            // in color.
            float width = 1.ToPixels().ToFloat();
            _bidPaintKey = new Mobile.Views.Canvas.PaintKey(bidLineArgb, width, Mobile.Views.Canvas.FillType.Stroke, useAntialiasing: true);
            _askPaintKey = new Mobile.Views.Canvas.PaintKey(askLineArgb, width, Mobile.Views.Canvas.FillType.Stroke, useAntialiasing: true);
        }

        public void Draw(in Mobile.Views.TrendBars.DrawingArgs drawingArgs)
        {
            Mobile.Views.Canvas.IPixelCanvas canvas = drawingArgs.Canvas;
            Mobile.Views.TrendBars.RealPoints realPoints = Mobile.Views.TrendBars.LineChartTools.GetRealPoints(in drawingArgs);
            // Each path is drawn only when it has points, so one side can be drawn while the other
            // is empty. Asks are drawn second and sit on top of bids.
            if (realPoints.Bids.Any())
            {
                canvas.DrawPath(realPoints.Bids, _bidPaintKey);
            }
            if (realPoints.Asks.Any())
            {
                canvas.DrawPath(realPoints.Asks, _askPaintKey);
            }
        }

        void Mobile.Views.TrendBars.ITrendBarsDrawer.Draw(in Mobile.Views.TrendBars.DrawingArgs drawingArgs) { Draw(in drawingArgs); }
    }
}
