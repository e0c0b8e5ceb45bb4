/*
 * Describes an arc shape defined by a point, a radius and which half is drawn. It carries a line
 * style, an opacity in percent, and the selection, centre and boundary values that movement code
 * reads.
 */
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

public interface IArcShape : IShape
{
    ShapeMovingInteractionKind MovingInteractionKind { get; }
    PixelCoordinates CenterPixelCoordinates { get; }
    Bounds Boundary { get; }
    bool IsSelected { get; set; }
    PixelCoordinates PixelCoordinates { get; set; }
    double Radius { get; set; }
    bool PositiveHalf { get; set; }
    int OpacityPercent { get; set; }
    LineParameters LineParameters { get; set; }
}
