/*
 * Describes an arrow given by three pixel points, a colour, an opacity in percent and a
 * WidthInDiu. It has a visibility switch plus the selection, centre and boundary values used when
 * moving it.
 */
using Mobile.Domain.Chart;
using Core.Tools.System;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

public interface IArrowShape : IShape
{
    ShapeMovingInteractionKind MovingInteractionKind { get; }
    PixelCoordinates CenterPixelCoordinates { get; }
    Bounds Boundary { get; }
    bool IsSelected { get; set; }
    PixelCoordinates LeftPointPixelCoordinates { get; set; }
    PixelCoordinates TopPointPixelCoordinates { get; set; }
    PixelCoordinates RightPixelCoordinates { get; set; }
    Argb Argb { get; set; }
    int OpacityPercent { get; set; }
    int WidthInDiu { get; set; }
    bool IsVisible { get; set; }
}
