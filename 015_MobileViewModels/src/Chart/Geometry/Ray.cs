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
}
