using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

/// <summary>
/// A filled frame spanned by the opposite corners A and C of its bounding box.
/// </summary>
public interface IBoundingBoxFrameShape : IFillableFrameShape
{
    PixelCoordinates APixelCoordinates { get; set; }
    PixelCoordinates CPixelCoordinates { get; set; }
}
