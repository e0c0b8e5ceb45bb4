/*
 * Describes a bubble shape that shows an array of sections at one pixel point in a single text
 * colour. The sections are replaced as a whole array.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

public interface IBubbleShape : IShape
{
    IBubbleSection[] Sections { get; set; }
    PixelCoordinates PixelCoordinates { get; set; }
    Argb TextColor { get; set; }
    ShapeMovingInteractionKind MovingInteractionKind { get; }
    PixelCoordinates CenterPixelCoordinates { get; }
    Bounds Boundary { get; }
    bool IsSelected { get; set; }
}
