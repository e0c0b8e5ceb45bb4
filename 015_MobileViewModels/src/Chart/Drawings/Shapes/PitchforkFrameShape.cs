/*
 * Models a pitchfork frame from four points: an optional A–B segment, a B–C segment and a ray from
 * X along Direction. A tap hits the frame if it is within 20 ToPixels units of any enabled part.
 * The parts are tested in that order and testing stops at the first hit: the segments go through
 * the line tap service with both extensions off, and the ray goes through the ray tap service. Its
 * centre is the midpoint of B and C. Its bounds cover all four points and are open to infinity on
 * the sides the direction points toward.
 */
using System;
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

public sealed class PitchforkFrameShape : IPitchforkFrameShape
{
    private readonly IIsLineTappedService _isLineTappedService;
    private readonly IIsRayTappedService _isRayTappedService;

    public PitchforkFrameShape(PixelCoordinates aPixelCoordinates, PixelCoordinates bPixelCoordinates, PixelCoordinates cPixelCoordinates,
        PixelCoordinates xPixelCoordinates, DirectionVector direction, bool drawABLine, ShapeMovingInteractionKind movingInteractionKind,
        LineParameters lineParameters, IIsRayTappedService isRayTappedService, IIsLineTappedService isLineTappedService)
    {
        _isLineTappedService = isLineTappedService;
        _isRayTappedService = isRayTappedService;
        APixelCoordinates = aPixelCoordinates;
        BPixelCoordinates = bPixelCoordinates;
        CPixelCoordinates = cPixelCoordinates;
        XPixelCoordinates = xPixelCoordinates;
        Direction = direction;
        DrawABLine = drawABLine;
        MovingInteractionKind = movingInteractionKind;
        LineParameters = lineParameters;
    }

    public PixelCoordinates APixelCoordinates { get; set; }

    public PixelCoordinates BPixelCoordinates { get; set; }

    public PixelCoordinates CPixelCoordinates { get; set; }

    public PixelCoordinates XPixelCoordinates { get; set; }

    public DirectionVector Direction { get; set; }
    public bool DrawABLine { get; set; }

    public ShapeMovingInteractionKind MovingInteractionKind { get; }
    public PixelCoordinates CenterPixelCoordinates => new((BPixelCoordinates.X + CPixelCoordinates.X) / 2,
        (BPixelCoordinates.Y + CPixelCoordinates.Y) / 2);

    public Bounds Boundary => GetBounds();
    public bool IsSelected { get; set; }
    public LineParameters LineParameters { get; set; }

    public bool IsTapped(PixelCoordinates pixelCoordinates)
    {
        // The A–B segment is only tested when DrawABLine is set; otherwise a tap near it falls
        // through to the other parts.
        if (DrawABLine && IsTappedOnLineSegment(pixelCoordinates, APixelCoordinates, BPixelCoordinates))
        {
            return true;
        }

        return IsTappedOnLineSegment(pixelCoordinates, BPixelCoordinates, CPixelCoordinates)
               || IsTappedOnRay(pixelCoordinates, XPixelCoordinates);
    }

    private bool IsTappedOnLineSegment(PixelCoordinates pixelCoordinates, PixelCoordinates segmentStart, PixelCoordinates segmentEnd)
    {
        // Both extension flags are false, so a tap counts only when its perpendicular foot falls
        // between the two points.
        return _isLineTappedService.IsTapped(pixelCoordinates, 20d.ToPixels(), segmentStart, segmentEnd, false, false);
    }

    private bool IsTappedOnRay(PixelCoordinates pixelCoordinates, PixelCoordinates rayStart)
    {
        return _isRayTappedService.IsTapped(pixelCoordinates, 20d.ToPixels(), rayStart, Direction);
    }

    private Bounds GetBounds()
    {
        // Zero projections count as down and right, so a purely vertical direction still leaves
        // the right side unbounded.
        bool isDirectedDown = Direction.YProjection >= 0;
        bool isDirectedRight = Direction.XProjection >= 0;

        // Each side is either the extreme of the four points or infinite, and A is included even
        // when DrawABLine is false. E.g. Direction (1,-1) gives left as the smallest X, right +∞,
        // top -∞ and bottom the largest Y.
        double left = isDirectedRight
            ? Math.Min(Math.Min(APixelCoordinates.X, BPixelCoordinates.X), Math.Min(CPixelCoordinates.X, XPixelCoordinates.X))
            : double.NegativeInfinity;
        double right = !isDirectedRight
            ? Math.Max(Math.Max(APixelCoordinates.X, BPixelCoordinates.X), Math.Max(CPixelCoordinates.X, XPixelCoordinates.X))
            : double.PositiveInfinity;
        double top = isDirectedDown
            ? Math.Min(Math.Min(APixelCoordinates.Y, BPixelCoordinates.Y), Math.Min(CPixelCoordinates.Y, XPixelCoordinates.Y))
            : double.NegativeInfinity;
        double bottom = !isDirectedDown
            ? Math.Max(Math.Max(APixelCoordinates.Y, BPixelCoordinates.Y), Math.Max(CPixelCoordinates.Y, XPixelCoordinates.Y))
            : double.PositiveInfinity;

        return Bounds.CreateByRectCoordinates(left, top, right, bottom);
    }
}
