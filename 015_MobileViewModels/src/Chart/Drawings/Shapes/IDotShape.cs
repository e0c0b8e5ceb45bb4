/*
 * Describes a coloured dot at a pixel point. AnchorKind is nullable, so a dot need not have an
 * anchor kind.
 */
using Core.Tools.System;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

public interface IDotShape : IShape
{
    PixelCoordinates PixelCoordinates { get; set; }
    Argb Argb { get; set; }
    AnchorKind? AnchorKind { get; }
    ShapeMovingInteractionKind MovingInteractionKind { get; }
    PixelCoordinates CenterPixelCoordinates { get; }
    Bounds Boundary { get; }
    bool IsSelected { get; set; }
}
