/*
 * Holds a dot at a pixel point with a colour and an optional anchor kind. The interaction kind and
 * anchor are fixed at construction, while position, colour and selection stay settable, and its
 * centre and zero-size boundary are that point.
 */
using Core.Tools.System;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

public sealed class DotShape : IDotShape
{
    public DotShape(PixelCoordinates point, ShapeMovingInteractionKind movingInteractionKind = ShapeMovingInteractionKind.None,
        AnchorKind? pivotKind = null)
    {
        PixelCoordinates = point;
        MovingInteractionKind = movingInteractionKind;
        this.AnchorKind = pivotKind;
    }

    /// <summary>
    /// Starts at default coordinates, so callers set PixelCoordinates afterwards; Argb also keeps
    /// its default value.
    /// </summary>
    public DotShape(ShapeMovingInteractionKind movingInteractionKind = ShapeMovingInteractionKind.None, AnchorKind? pivotKind = null) : this(default, movingInteractionKind, pivotKind)
    {
    }

    #region public methods

    public PixelCoordinates PixelCoordinates { get; set; }
    public Argb Argb { get; set; }
    public AnchorKind? AnchorKind { get; }
    public ShapeMovingInteractionKind MovingInteractionKind { get; }
    public PixelCoordinates CenterPixelCoordinates => PixelCoordinates;
    public Bounds Boundary => Bounds.CreateByCoordinateAndSize(PixelCoordinates.X, PixelCoordinates.Y, 0, 0);

    #endregion

    public bool IsSelected { get; set; }
}
