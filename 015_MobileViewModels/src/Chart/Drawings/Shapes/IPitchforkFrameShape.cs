/*
 * Describes a pitchfork frame defined by points A, B, C and X and a direction vector. It has a
 * switch for drawing the AB line, a line style and a tap test. Unlike the ellipse frame, it
 * extends IShape directly rather than the bounding-box frame.
 */
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Extensions;
using System;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

public interface IPitchforkFrameShape : IShape
{
    PixelCoordinates APixelCoordinates { get; set; }
    PixelCoordinates BPixelCoordinates { get; set; }
    PixelCoordinates CPixelCoordinates { get; set; }
    PixelCoordinates XPixelCoordinates { get; set; }
    DirectionVector Direction { get; set; }
    bool DrawABLine { get; set; }
    ShapeMovingInteractionKind MovingInteractionKind { get; }
    PixelCoordinates CenterPixelCoordinates { get; }
    Bounds Boundary { get; }
    bool IsSelected { get; set; }
    LineParameters LineParameters { get; set; }
    bool IsTapped(PixelCoordinates pixelCoordinates);
}
