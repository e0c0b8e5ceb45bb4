/*
 * Holds a label bubble anchored at one pixel point, with a text colour, a flag for placement under
 * Y, and its sections; both its centre and a zero-size boundary sit at that point.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

public class BubbleShape : IBubbleShape
{
    #region constructors

    /// <summary>
    /// This is the only place the get-only MovingInteractionKind is set, and the public constructor
    /// chains here first.
    /// </summary>
    private BubbleShape(ShapeMovingInteractionKind movingInteractionKind = ShapeMovingInteractionKind.None)
    {
        MovingInteractionKind = movingInteractionKind;
    }

    public BubbleShape(PixelCoordinates point, bool underY, Argb textColor,
        ShapeMovingInteractionKind movingInteractionKind = ShapeMovingInteractionKind.None) : this(movingInteractionKind)
    {
        PixelCoordinates = point;
        UnderY = underY;
        TextColor = textColor;
    }

    #endregion

    #region public properties

    /// <summary>
    /// The constructor does not set this, so it stays null until assigned.
    /// </summary>
    public IBubbleSection[] Sections { get; set; }

    #endregion

    #region public methods

    public PixelCoordinates PixelCoordinates { get; set; }
    public bool UnderY { get; set; }
    public Argb TextColor { get; set; }
    public ShapeMovingInteractionKind MovingInteractionKind { get; }
    public PixelCoordinates CenterPixelCoordinates => PixelCoordinates;
    public Bounds Boundary => Bounds.CreateByCoordinateAndSize(PixelCoordinates.X, PixelCoordinates.Y, 0, 0);

    #endregion

    public bool IsSelected { get; set; }
}
