/*
 * Represents an ellipse frame defined by two corner points, A and C, with line and fill styles and
 * a fixed interaction kind. Its centre is the midpoint of A and C, and tap detection is passed to
 * the injected border service along with the tap point, A and that centre.
 */
using System;
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings.Ellipse;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

public sealed class EllipseFrameShape : IEllipseFrameShape
{
    #region fields

    private readonly ITappedInEllipseBorderService _tappedInEllipseBorderService;

    #endregion

    #region constructors

    public EllipseFrameShape(PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates,
        ShapeMovingInteractionKind movingInteractionKind, ITappedInEllipseBorderService tappedInEllipseBorderService,
        LineParameters lineParameters, FillParameters fillParameters)
    {
        _tappedInEllipseBorderService = tappedInEllipseBorderService;
        APixelCoordinates = aPixelCoordinates;
        CPixelCoordinates = cPixelCoordinates;
        MovingInteractionKind = movingInteractionKind;
        LineParameters = lineParameters;
        FillParameters = fillParameters;
    }

    #endregion

    public PixelCoordinates APixelCoordinates { get; set; }
    public PixelCoordinates CPixelCoordinates { get; set; }
    public ShapeMovingInteractionKind MovingInteractionKind { get; }
    #region public methods

    public PixelCoordinates CenterPixelCoordinates
    {
        get
        {
            // This holds the Y midpoint, used as the second coordinate; for example, A (10,20) and
            // C (30,60) give a centre of (20,40).
            var pivotX = (APixelCoordinates.Y + CPixelCoordinates.Y) / 2;
            return new PixelCoordinates((APixelCoordinates.X + CPixelCoordinates.X) / 2, pivotX);
        }
    }

    /// <summary>
    /// Reading Boundary always throws NotSupportedException, so callers must not query it on this
    /// shape.
    /// </summary>
    public Bounds Boundary => throw new NotSupportedException("not used");

    #endregion

    public bool IsSelected { get; set; }
    public LineParameters LineParameters { get; set; }

    public FillParameters FillParameters { get; set; }

    /// <summary>
    /// The centre is recomputed on each call, so moving A or C changes the hit area at once.
    /// </summary>
    public bool IsTapped(PixelCoordinates pixelCoordinates)
    {
        return _tappedInEllipseBorderService.IsTapped(pixelCoordinates, APixelCoordinates, CenterPixelCoordinates);
    }
}
