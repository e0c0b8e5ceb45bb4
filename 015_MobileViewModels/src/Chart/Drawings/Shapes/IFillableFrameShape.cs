using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

/// <summary>
/// The outline of a filled drawing (rectangle, ellipse, triangle): styled by line and fill, hit by
/// a tap on its border.
/// </summary>
public interface IFillableFrameShape : IShape
{
    LineParameters LineParameters { get; set; }
    FillParameters FillParameters { get; set; }
    bool IsTapped(PixelCoordinates pixelCoordinates);
}
