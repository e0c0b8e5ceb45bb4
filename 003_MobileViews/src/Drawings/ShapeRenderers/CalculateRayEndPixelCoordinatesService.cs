/*
 * Computes where a ray leaving a point meets the edge of a rectangle that extends the canvas by a
 * fixed margin on every side, so a ray's drawn end lands beyond the visible area. The ray can be
 * given by two points or by a start point and a direction. It is intersected with the horizontal
 * and vertical edges that face its direction, and the nearer crossing is returned.
 * GetCornerCoordinates gives the corner of the same enlarged rectangle that a direction points
 * toward.
 */
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;

namespace Mobile.Views.Drawings.ShapeRenderers;

public static class CalculateRayEndPixelCoordinatesService
{
    /// <summary>
    /// The 21 DIU margin is converted to pixels once, when the type is first used.
    /// </summary>
    private static readonly float _boundsOffset = 21.ToPixelsFloat();

    public static PixelCoordinates GetCornerCoordinates(DirectionVector direction, IPixelCanvas canvas)
    {
        // A non-negative XProjection selects the right-hand x (Width + margin), and a non-positive
        // YProjection selects y = −margin. For example, with Width 400, Height 300 and a 21 px
        // margin, direction (1, −1) gives (421, −21) and direction (−1, 1) gives (−21, 321).
        var isLeftDirection = direction.XProjection >= 0;
        var isTopDirection = direction.YProjection <= 0;

        var cornerX = isLeftDirection ? canvas.Width + _boundsOffset : - _boundsOffset;
        var cornerY = isTopDirection ? -_boundsOffset : canvas.Height + _boundsOffset;

        return new PixelCoordinates(cornerX, cornerY);
    }

    public static PixelCoordinates? CalculateRayEndPixelCoordinates(PixelCoordinates start, PixelCoordinates end,
        IPixelCanvas canvas)
    {
        var ray = new Ray(start, end);
        return CalculateRayEndPixelCoordinatesInternal(canvas, ray);
    }

    public static PixelCoordinates? CalculateRayEndPixelCoordinates(PixelCoordinates start, DirectionVector directionVector,
        IPixelCanvas canvas)
    {
        var ray = new Ray(start, directionVector);
        return CalculateRayEndPixelCoordinatesInternal(canvas, ray);
    }

    private static PixelCoordinates? CalculateRayEndPixelCoordinatesInternal(IPixelCanvas canvas, Ray ray)
    {
        var isRightDirection = ray.Direction.XProjection >= 0;

        // Only the edge lines the ray can head toward are tested. A non-positive YProjection picks
        // the y = −margin line, and a non-negative XProjection picks the right-hand x = Width +
        // margin line.
        var lineTop = ray.Direction.YProjection <= 0
            ? new Line(new PixelCoordinates(-_boundsOffset, -_boundsOffset),
                new PixelCoordinates(canvas.Width + _boundsOffset, -_boundsOffset))
            : new Line(new PixelCoordinates(-_boundsOffset, canvas.Height + _boundsOffset),
                new PixelCoordinates(canvas.Width + _boundsOffset, canvas.Height + _boundsOffset));

        var lineSide = isRightDirection
            ? new Line(new PixelCoordinates(canvas.Width + _boundsOffset, -_boundsOffset),
                new PixelCoordinates(canvas.Width + _boundsOffset, canvas.Height + _boundsOffset))
            : new Line(new PixelCoordinates(-_boundsOffset, -_boundsOffset),
                new PixelCoordinates(-_boundsOffset, canvas.Height + _boundsOffset));

        var top = ray.CalculateCrossPointWithLine(lineTop);
        var side = ray.CalculateCrossPointWithLine(lineSide);

        // Returns null only when neither edge line yields a crossing point.
        if (top == null && side == null)
            return null;

        if (top == null)
            return side;

        if (side == null)
            return top;

        // When both lines are crossed, the crossing whose X lies closer to the start X comes first
        // along the ray and is the exit point. A tie returns the side crossing.
        if (Math.Abs(top.Value.X - ray.StartPoint.X) <
            Math.Abs(side.Value.X - ray.StartPoint.X))
            return top;

        return side;
    }
}
