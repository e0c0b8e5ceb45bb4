/*
 * Draws the single-tick area chart. The ask path and the bid path from
 * LineChartTools.GetRealPoints each get a gradient fill and then a one-unit antialiased stroke on
 * top. All colors and paint keys are fixed at construction.
 */
using Core.Tools.Chart;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Extensions;

namespace Mobile.Views.TrendBars
{
    public class TickT1AreaDrawer : Mobile.Views.TrendBars.ITrendBarsDrawer
    {
        private readonly Core.Tools.System.Argb _askGradientStartArgb;

        private readonly Core.Tools.System.Argb _askGradientStopArgb;

        private readonly Mobile.Views.Canvas.PaintKey _askStrokePaintKey;

        private readonly Core.Tools.System.Argb _bidGradientStartArgb;

        private readonly Core.Tools.System.Argb _bidGradientStopArgb;

        private readonly Mobile.Views.Canvas.PaintKey _bidStrokePaintKey;

        public TickT1AreaDrawer(Mobile.ViewModels.Chart.Colors.IChartColorConfiguration chartColorConfiguration)
        {
            checked
            {
                _bidGradientStartArgb = chartColorConfiguration.TickT1BidAreaFill;
                // The gradient fades to a tenth of the fill's alpha by integer division: alpha 255
                // gives 25, and any alpha below 10 gives 0. The result never exceeds 25, so the
                // checked byte cast cannot throw.
                _bidGradientStopArgb = chartColorConfiguration.TickT1BidAreaFill.WithAlpha((byte)(chartColorConfiguration.TickT1BidAreaFill.A / 10));
                _askGradientStartArgb = chartColorConfiguration.TickT1AskAreaFill;
                _askGradientStopArgb = chartColorConfiguration.TickT1AskAreaFill.WithAlpha((byte)(chartColorConfiguration.TickT1AskAreaFill.A / 10));
                float width = 1.0.ToPixels().ToFloat();
                _askStrokePaintKey = new Mobile.Views.Canvas.PaintKey(chartColorConfiguration.TickT1AreaLinesAskChartStroke, width, Mobile.Views.Canvas.FillType.Stroke, useAntialiasing: true);
                _bidStrokePaintKey = new Mobile.Views.Canvas.PaintKey(chartColorConfiguration.TickT1AreaLinesBidChartStroke, width, Mobile.Views.Canvas.FillType.Stroke, useAntialiasing: true);
            }
        }

        public void Draw(in Mobile.Views.TrendBars.DrawingArgs drawingArgs)
        {
            Mobile.Views.TrendBars.RealPoints realPoints = Mobile.Views.TrendBars.LineChartTools.GetRealPoints(in drawingArgs);
            // Returns early only when both paths are empty; if just one is empty, its gradient and
            // stroke calls still receive a zero-length array.
            if (realPoints.Asks.Length == 0 && realPoints.Bids.Length == 0)
            {
                return;
            }
            Mobile.Views.Canvas.IPixelCanvas canvas = drawingArgs.Canvas;
            // Asks are painted first, so the bid gradient and line are drawn over them where the
            // two overlap.
            canvas.DrawGradient(realPoints.Asks, _askGradientStartArgb, _askGradientStopArgb);
            canvas.DrawPath(realPoints.Asks, _askStrokePaintKey);
            canvas.DrawGradient(realPoints.Bids, _bidGradientStartArgb, _bidGradientStopArgb);
            canvas.DrawPath(realPoints.Bids, _bidStrokePaintKey);
        }

        void Mobile.Views.TrendBars.ITrendBarsDrawer.Draw(in Mobile.Views.TrendBars.DrawingArgs drawingArgs) { Draw(in drawingArgs); }
    }
}
