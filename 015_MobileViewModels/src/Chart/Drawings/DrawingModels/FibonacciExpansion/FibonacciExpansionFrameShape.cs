/*
 * Holds the three handle dots of a Fibonacci expansion and exposes them as one shape. The centre,
 * boundary and tap test are computed from the dots' current positions on every read. Moving a dot
 * or calling SetPoints therefore moves the frame with no further bookkeeping. The frame's colour
 * is read from its settable line style.
 */
using Core.Tools.System;
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciExpansion;

/// <summary>
/// The A–B–C polyline of a Fibonacci expansion. A tap counts near its A–B or B–C segment; the dots
/// are its handles and move with it.
/// </summary>
public sealed class FibonacciExpansionFrameShape : IFibonacciExpansionFrameShape
{
    /// <summary>
    /// Computed once from 20 by ToPixels and shared by every frame. It is the tap distance allowed
    /// from each segment.
    /// </summary>
    private static readonly double _maxLinesTapDistanceInPixels = 20d.ToPixels();
    private readonly IIsLineTappedService _isLineTappedService;

    public FibonacciExpansionFrameShape(PixelCoordinates a, PixelCoordinates b, PixelCoordinates c, IIsLineTappedService isLineTappedService)
    {
        _isLineTappedService = isLineTappedService;
        // Every dot moves along both axes, matching the frame's own moving kind.
        ADotShape = new DotShape(a, ShapeMovingInteractionKind.MoveVerticallyAndHorizontally);
        BDotShape = new DotShape(b, ShapeMovingInteractionKind.MoveVerticallyAndHorizontally);
        CDotShape = new DotShape(c, ShapeMovingInteractionKind.MoveVerticallyAndHorizontally);
    }

    public IDotShape ADotShape { get; }
    public IDotShape BDotShape { get; }
    public IDotShape CDotShape { get; }
    public LineParameters LineParameters { get; set; } = LineParameters.Default;
    /// <summary>
    /// The frame has no colour of its own, so it changes whenever LineParameters is replaced.
    /// </summary>
    public Argb Argb => LineParameters.Argb;
    public ShapeMovingInteractionKind MovingInteractionKind => ShapeMovingInteractionKind.MoveVerticallyAndHorizontally;

    /// <summary>
    /// The centroid of A, B and C.
    /// </summary>
    public PixelCoordinates CenterPixelCoordinates =>
        new((ADotShape.PixelCoordinates.X + BDotShape.PixelCoordinates.X + CDotShape.PixelCoordinates.X) / 3.0,
            (ADotShape.PixelCoordinates.Y + BDotShape.PixelCoordinates.Y + CDotShape.PixelCoordinates.Y) / 3.0);

    /// <summary>
    /// The join of the three dot bounds, which holds both segments because each segment runs
    /// between two dots.
    /// </summary>
    public Bounds Boundary => ADotShape.Boundary.Join(BDotShape.Boundary).Join(CDotShape.Boundary);

    public bool IsSelected { get; set; }

    /// <summary>
    /// Only segments A–B and B–C are tested. A tap inside the triangle but far from both segments
    /// therefore misses.
    /// </summary>
    public bool IsTapped(PixelCoordinates pixelCoordinates) =>
        _isLineTappedService.IsTapped(pixelCoordinates, _maxLinesTapDistanceInPixels, ADotShape.PixelCoordinates, BDotShape.PixelCoordinates) ||
        _isLineTappedService.IsTapped(pixelCoordinates, _maxLinesTapDistanceInPixels, BDotShape.PixelCoordinates, CDotShape.PixelCoordinates);

    /// <summary>
    /// Sets all three points at once. Callers pass the unchanged points back to move just one.
    /// </summary>
    public void SetPoints(PixelCoordinates a, PixelCoordinates b, PixelCoordinates c)
    {
        ADotShape.PixelCoordinates = a;
        BDotShape.PixelCoordinates = b;
        CDotShape.PixelCoordinates = c;
    }
}
