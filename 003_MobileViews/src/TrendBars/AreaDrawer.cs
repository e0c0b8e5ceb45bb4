/*
 * Draws the area chart: the line points from LineChartTools are filled with a vertical gradient,
 * and the same points are then stroked as a path on top.
 */
using System.Buffers;
using Core.Tools.Chart;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.AlgoModel.DataManager;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;

namespace Mobile.Views.TrendBars;

public class AreaDrawer : ITrendBarsDrawer
{
    private readonly Argb _gradientStartArgb;
    /// <summary>
    /// The stop colour keeps the fill's RGB with a tenth of its alpha, using integer division: A =
    /// 255 gives 25, A = 5 gives 0.
    /// </summary>
    private readonly Argb _gradientStopArgb;
    /// <summary>
    /// The stroke width is 1 unit converted by ScaleExtensions.ToPixels, so it scales with the
    /// display.
    /// </summary>
    private readonly PaintKey _strokePaintKey;

    public AreaDrawer(IChartColorConfiguration configuration)
    {
        _gradientStartArgb = configuration.AreaFill;
        _gradientStopArgb = configuration.AreaFill.WithAlpha((byte)(configuration.AreaFill.A / 10));
        _strokePaintKey = new PaintKey(configuration.AreaStrokeArgb,
            ScaleExtensions.ToPixels(1d).ToFloat(), FillType.Stroke, true);
    }

    public void Draw(in DrawingArgs drawingArgs)
    {
        var points = LineChartTools.GetPoints(in drawingArgs);

        // With no points there is nothing to fill or stroke.
        if (points.Length == 0)
        {
            return;
        }

        var canvas = drawingArgs.Canvas;

        // The gradient goes first so the outline stroke is painted over its edge.
        canvas.DrawGradient(points, _gradientStartArgb, _gradientStopArgb);

        canvas.DrawPath(points, in _strokePaintKey);
    }
}
