/*
 * Models a ray from a start point along a direction vector and uses the injected ray tap service
 * for hit tests, with a tolerance of 20 ToPixels. Its bounds begin at the start point and are open
 * toward the direction's positive projections.
 */
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

public class RayShape : IRayShape
{
    private readonly IIsRayTappedService _isRayTappedService;

    /// <summary>
    /// The start point, direction and line parameters keep their default values until they are set.
    /// </summary>
    public RayShape(IIsRayTappedService isRayTappedService, ShapeMovingInteractionKind movingInteractionKind = ShapeMovingInteractionKind.None)
    {
        _isRayTappedService = isRayTappedService;
        MovingInteractionKind = movingInteractionKind;
    }

    public PixelCoordinates StartPixelCoordinates { get; set; }

    public DirectionVector Direction { get; set; }

    public LineParameters LineParameters { get; set; }

    public ShapeMovingInteractionKind MovingInteractionKind { get; }
    /// <summary>
    /// The start point is used as the centre.
    /// </summary>
    public PixelCoordinates CenterPixelCoordinates => StartPixelCoordinates;

    public bool IsSelected { get; set; }

    public Bounds Boundary => GetBounds();

    public bool IsTapped(PixelCoordinates pixelCoordinates)
    {
        return _isRayTappedService.IsTapped(pixelCoordinates, 20d.ToPixels(), StartPixelCoordinates, Direction);
    }

    private Bounds GetBounds()
    {
        // The strict comparisons send zero projections to the negative side: Direction (0,1) gives
        // X (-∞, start X] and Y [start Y, +∞).
        bool isRight = Direction.XProjection > 0;
        bool isHigher = Direction.YProjection > 0;
        double left = isRight ? StartPixelCoordinates.X : double.NegativeInfinity;
        double right = isRight ? double.PositiveInfinity : StartPixelCoordinates.X;
        double top = isHigher ? StartPixelCoordinates.Y : double.NegativeInfinity;
        double bottom = isHigher ? double.PositiveInfinity : StartPixelCoordinates.Y;

        return Bounds.CreateByRectCoordinates(left, top, right, bottom);
    }
}
