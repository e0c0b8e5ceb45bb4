using System;
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

/// <summary>
/// The arrow head is an open V whose tip is the line's end point: two sides of 12 dp, each 30
/// degrees off the line, pointing back towards the start.
/// </summary>
[Export(typeof(IArrowCalculationService))]
public sealed class ArrowCalculationService : IArrowCalculationService
{
    private const double SideLengthInDiu = 12d;
    private const double HalfAngleInRadians = Math.PI / 6;

    public IArrowShape CreateShape(IUIThreadArrowLine drawing, PixelCoordinates startPixelCoordinates, PixelCoordinates endPixelCoordinates)
    {
        var arrowShape = new ArrowShape();
        AdjustShape(arrowShape, drawing);
        SetPoints(arrowShape, startPixelCoordinates, endPixelCoordinates);
        return arrowShape;
    }

    /// <summary>
    /// Copies only the style: colour, opacity and width follow the line; the arrow is always shown.
    /// </summary>
    public void AdjustShape(IArrowShape arrowShape, IUIThreadArrowLine drawing)
    {
        arrowShape.Argb = drawing.Argb;
        arrowShape.OpacityPercent = drawing.OpacityPercent;
        arrowShape.WidthInDiu = drawing.LineWidth;
        arrowShape.IsVisible = true;
    }

    public void AdjustShapeToLine(IArrowShape arrowShape, IThreePointsLineModel sourceLine)
    {
        SetPoints(arrowShape, sourceLine.LineShape.StartPixelCoordinates, sourceLine.LineShape.EndPixelCoordinates);
    }

    private static void SetPoints(IArrowShape arrowShape, PixelCoordinates start, PixelCoordinates end)
    {
        arrowShape.TopPointPixelCoordinates = end;

        var dx = start.X - end.X;
        var dy = start.Y - end.Y;
        var length = Math.Sqrt(dx * dx + dy * dy);

        // A line of zero length has no direction: the sides collapse onto the tip.
        if (length <= double.Epsilon)
        {
            arrowShape.LeftPointPixelCoordinates = end;
            arrowShape.RightPixelCoordinates = end;
            return;
        }

        var sideLength = SideLengthInDiu.ToPixels();
        var backAngle = Math.Atan2(dy, dx);

        arrowShape.LeftPointPixelCoordinates = new PixelCoordinates(
            end.X + sideLength * Math.Cos(backAngle + HalfAngleInRadians),
            end.Y + sideLength * Math.Sin(backAngle + HalfAngleInRadians));
        arrowShape.RightPixelCoordinates = new PixelCoordinates(
            end.X + sideLength * Math.Cos(backAngle - HalfAngleInRadians),
            end.Y + sideLength * Math.Sin(backAngle - HalfAngleInRadians));
    }
}
