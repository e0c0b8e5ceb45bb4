/*
 * Describes a text box shape set by pixel points A and C, with text settings, border line settings
 * and a background color. Background and border each have their own opacity percentage. It reports
 * its center, bounds and moving kind, and tests taps.
 */
using Mobile.Domain.Chart;
using Core.Tools.System;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes
{
    public interface ITextFrameShape : IShape
    {
        PixelCoordinates APixelCoordinates { get; set; }
        PixelCoordinates CPixelCoordinates { get; set; }
        Domain.Chart.LineParameters BorderLineParameters { get; set; }
        ShapeMovingInteractionKind MovingInteractionKind { get; }
        PixelCoordinates CenterPixelCoordinates { get; }
        Geometry.Bounds Boundary { get; }
        bool IsSelected { get; set; }
        TextParameters TextParameters { get; set; }
        int BackgroundOpacityPercent { get; set; }
        int BorderOpacityPercent { get; set; }
        Argb BackgroundArgb { get; set; }
        bool IsTapped(PixelCoordinates pixelCoordinates);
    }
}
