/*
 * Describes an ellipse whose bounding-box frame is set by points A and C. It has line and fill
 * styles and its own tap test against pixel coordinates.
 */
using Mobile.ViewModels.Chart.Panels.Drawings.Ellipse;
using System;
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

public interface IEllipseFrameShape : IBoundingBoxFrameShape
{
    PixelCoordinates APixelCoordinates { get; set; }
    PixelCoordinates CPixelCoordinates { get; set; }
    ShapeMovingInteractionKind MovingInteractionKind { get; }
    PixelCoordinates CenterPixelCoordinates { get; }
    Bounds Boundary { get; }
    bool IsSelected { get; set; }
    LineParameters LineParameters { get; set; }
    FillParameters FillParameters { get; set; }
    bool IsTapped(PixelCoordinates pixelCoordinates);
}
