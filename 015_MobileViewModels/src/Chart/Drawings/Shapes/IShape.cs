using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

/// <summary>
/// What every part of a drawing's rendering model has in common: it can be selected, has a
/// center, a bounding box, and says how it may be dragged.
/// </summary>
public interface IShape
{
    ShapeMovingInteractionKind MovingInteractionKind { get; }

    PixelCoordinates CenterPixelCoordinates { get; }

    Geometry.Bounds Boundary { get; }

    bool IsSelected { get; set; }
}
