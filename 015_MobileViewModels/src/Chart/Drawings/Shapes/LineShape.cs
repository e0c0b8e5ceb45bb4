/*
 * Models a straight line between two pixel points that can be left open past either end, and
 * passes hit tests to the injected line tap service with the current endpoints and extension
 * flags. Its bounding box is rebuilt from the endpoints on every read of Boundary. It is widened
 * to infinity on the sides that the extension flags open.
 */
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

public class LineShape : ILineShape
{
    private readonly IIsLineTappedService _isLineTappedService;

    /// <summary>
    /// Both endpoints keep their default values until they are set; only the line parameters get a
    /// starting value here.
    /// </summary>
    public LineShape(IIsLineTappedService isLineTappedService, ShapeMovingInteractionKind movingInteractionKind = ShapeMovingInteractionKind.None)
    {
        _isLineTappedService = isLineTappedService;
        MovingInteractionKind = movingInteractionKind;
        LineParameters = LineParameters.Default;
    }

    public LineShape(PixelCoordinates startPoint, PixelCoordinates endPoint, IIsLineTappedService isLineTappedService,
        ShapeMovingInteractionKind movingInteractionKind = ShapeMovingInteractionKind.None)
        : this(isLineTappedService, movingInteractionKind)
    {
        StartPixelCoordinates = startPoint;
        EndPixelCoordinates = endPoint;
    }

    public PixelCoordinates StartPixelCoordinates { get; set; }

    public PixelCoordinates EndPixelCoordinates { get; set; }

    public bool ExtendInfinitelyToLeft { get; set; }
    public bool ExtendInfinitelyToRight { get; set; }

    public ShapeMovingInteractionKind MovingInteractionKind { get; }
    /// <summary>
    /// Midpoint of the two endpoints, e.g. (10,20) and (30,60) give (20,40).
    /// </summary>
    public PixelCoordinates CenterPixelCoordinates
    {
        get
        {
            double centerY = (StartPixelCoordinates.Y + EndPixelCoordinates.Y) / 2;
            return new PixelCoordinates((StartPixelCoordinates.X + EndPixelCoordinates.X) / 2, centerY);
        }
    }

    public Bounds Boundary => GetBounds();
    public bool IsSelected { get; set; }

    public bool IsTapped(PixelCoordinates pixelCoordinates)
    {
        // Uses a fixed tolerance of 20 passed through ToPixels.
        return IsTapped(pixelCoordinates, 20d.ToPixels());
    }

    public LineParameters LineParameters { get; set; }

    public bool IsTapped(PixelCoordinates coordinates, double errorDistanceInPixels)
    {
        return _isLineTappedService.IsTapped(coordinates, errorDistanceInPixels, StartPixelCoordinates, EndPixelCoordinates, 
            ExtendInfinitelyToLeft, ExtendInfinitelyToRight);
    }

    /// <summary>
    /// Sorts each axis, then opens the sides lying toward the end (right flag) or toward the start
    /// (left flag). E.g. start (10,50) and end (30,20) extended right give X [10, +∞) and Y (-∞,
    /// 50].
    /// </summary>
    private Bounds GetBounds()
    {
        bool isRightXLower = StartPixelCoordinates.X <= EndPixelCoordinates.X;
        bool isLowerYLower = StartPixelCoordinates.Y <= EndPixelCoordinates.Y;

        double lowerX = isRightXLower ? StartPixelCoordinates.X : EndPixelCoordinates.X;
        double higherX = isRightXLower ? EndPixelCoordinates.X : StartPixelCoordinates.X;
        double lowerY = isLowerYLower ? StartPixelCoordinates.Y : EndPixelCoordinates.Y;
        double higherY = isLowerYLower ? EndPixelCoordinates.Y : StartPixelCoordinates.Y;

        if (ExtendInfinitelyToRight)
        {
            if (isRightXLower)
            {
                higherX = double.PositiveInfinity;
            }
            else
            {
                lowerX = double.NegativeInfinity;
            }

            // Equal Y values count as start-lower, so a horizontal line extended right also gets
            // an unbounded upper Y.
            if (isLowerYLower)
            {
                higherY = double.PositiveInfinity;
            }
            else
            {
                lowerY = double.NegativeInfinity;
            }
        }

        // The left flag mirrors the right branch, opening the start side instead of the end side.
        if (ExtendInfinitelyToLeft)
        {
            if (isRightXLower)
            {
                lowerX = double.NegativeInfinity;
            }
            else
            {
                higherX = double.PositiveInfinity;
            }

            if (isLowerYLower)
            {
                lowerY = double.NegativeInfinity;
            }
            else
            {
                higherY = double.PositiveInfinity;
            }
        }

        return Bounds.CreateByRectCoordinates(lowerX, lowerY, higherX, higherY);
    }
}
