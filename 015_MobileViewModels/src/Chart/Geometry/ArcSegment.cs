/*
 * Describes an arc of an ellipse by both its end angles and its end points, and derives whichever
 * pair the constructor was not given through EllipseMath. Angles passed in are stored as given,
 * while angles derived from points come from Math.Atan2 and fall in (-π, π].
 */
using Mobile.Domain.Drawings.Geometry;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Geometry;

public class ArcSegment : ISegment<PixelCoordinates>
{
    public ArcSegment(Ellipse ellipse, double startAngle, double endAngle)
    {
        BaseEllipse = ellipse;
        StartAngle = startAngle;
        EndAngle = endAngle;
        StartPoint = EllipseMath.GetPointAtAngle(ellipse, startAngle);
        EndPoint = EllipseMath.GetPointAtAngle(ellipse, endAngle);
    }

    public ArcSegment(Ellipse ellipse, PixelCoordinates startPoint, PixelCoordinates endPoint)
    {
        BaseEllipse = ellipse;
        StartPoint = startPoint;
        EndPoint = endPoint;
        StartAngle = EllipseMath.GetAngleAtPoint(ellipse, startPoint);
        EndAngle = EllipseMath.GetAngleAtPoint(ellipse, endPoint);
    }

    public Ellipse BaseEllipse { get; }

    public double StartAngle { get; }

    public double EndAngle { get; }

    public PixelCoordinates StartPoint { get; }

    public PixelCoordinates EndPoint { get; }
}
