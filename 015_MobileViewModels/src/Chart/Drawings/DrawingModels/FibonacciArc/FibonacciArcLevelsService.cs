using System;
using System.Linq;
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Panels.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciArc;

/// <summary>
/// Places the arcs of a Fibonacci arc: each level is a half circle round the pivot's end, its radius
/// the pivot's length times the level's percentage, opening towards the pivot's start.
/// </summary>
[Export(typeof(IFibonacciArcLevelsService))]
public class FibonacciArcLevelsService(
    ILineParametersFactory lineParametersFactory,
    IFormatFibonacciTitleService formatTitleService) : IFibonacciArcLevelsService
{
    /// <summary>
    /// Replaces the whole Levels array with new models built from the source drawing; the arcs take
    /// the drawing's shading.
    /// </summary>
    public void UpdateRenderingModel(IFibonacciArcRenderingModel renderingModel, IUIThreadFibonacciArc sourceDrawing)
    {
        renderingModel.Levels = sourceDrawing.Levels.Select(l =>
        {
            var level = new ArcRenderingModel(l.Percentage);
            level.ArcShape.LineParameters = lineParametersFactory.CreateFromDrawingLevel(l);
            level.ArcShape.OpacityPercent = sourceDrawing.OpacityPercent;
            level.TextShape.Text = formatTitleService.Format(l.Percentage);
            level.TextShape.Argb = l.Argb;
            level.TextShape.HorizontalAlignment = TextShapeHorizontalAlignment.Center;
            level.TextShape.VerticalAlignment = TextShapeVerticalAlignment.Below;
            level.TextShape.IsVisible = true;
            return (IArcRenderingModel)level;
        }).ToArray();
        AdjustLevels(renderingModel);
    }

    /// <summary>
    /// Example: start (100, 400) and end (100, 100) give the 50% arc a radius of 150 round (100, 100),
    /// on the side of the start (the positive half, below the end), its label at (100, 250 + padding).
    /// A zero-length pivot hides the arcs.
    /// </summary>
    public void AdjustLevels(IFibonacciArcRenderingModel renderingModel)
    {
        ILineShape pivot = renderingModel.PivotLineModel.LineShape;
        PixelCoordinates start = pivot.StartPixelCoordinates;
        PixelCoordinates end = pivot.EndPixelCoordinates;
        double length = Math.Sqrt(Math.Pow(start.X - end.X, 2) + Math.Pow(start.Y - end.Y, 2));
        bool positiveHalf = start.Y >= end.Y;

        foreach (IArcRenderingModel level in renderingModel.Levels)
        {
            double radius = length * level.Percentage;
            level.ArcShape.PixelCoordinates = end;
            level.ArcShape.Radius = radius;
            level.ArcShape.PositiveHalf = positiveHalf;
            level.TextShape.PixelCoordinates = new PixelCoordinates(end.X,
                (positiveHalf ? end.Y + radius : end.Y - radius) + FibonacciLevelsService.TextTopPadding);
            level.IsVisible = length > 0;
        }
    }
}
