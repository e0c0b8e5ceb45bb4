using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Geometry;

public readonly struct Ray
{
    public Ray(PixelCoordinates startPoint, DirectionVector directionVector)
    {
        StartPoint = startPoint;
        Direction = directionVector;
    }

    /// <summary>
    /// Only the start point and the derived direction are kept, so the ray does not stop at
    /// endPoint.
    /// </summary>
    public Ray(PixelCoordinates startPoint, PixelCoordinates endPoint)
        : this(startPoint, new DirectionVector(startPoint, endPoint))
    {
    }

    public PixelCoordinates StartPoint { get; }

    public DirectionVector Direction { get; }

    /// <summary>
    /// Where the ray meets the line, or null when it runs parallel to it or the line lies behind
    /// the ray's start.
    /// </summary>
    public PixelCoordinates? CalculateCrossPointWithLine(Line line)
    {
        var pointOnRay = new PixelCoordinates(StartPoint.X + Direction.XProjection, StartPoint.Y + Direction.YProjection);
        var crossPoint = LineMath.CalculateLinesCrossPoint(new Line(StartPoint, pointOnRay), line);
        if (crossPoint == null)
            return null;

        var alongRay = (crossPoint.Value.X - StartPoint.X) * Direction.XProjection + (crossPoint.Value.Y - StartPoint.Y) * Direction.YProjection;
        return alongRay >= 0 ? crossPoint : null;
    }
}
