/*
 * Describes a text label placed at one pixel point, with vertical and horizontal alignment and an
 * offset radius in pixels. Visibility, selection and an optional color are settable; center,
 * bounds and moving kind are read-only.
 */
using Core.Tools.System;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes
{
    public interface ITextShape : IShape
    {
        string Text { get; set; }
        PixelCoordinates PixelCoordinates { get; set; }
        TextShapeVerticalAlignment VerticalAlignment { get; set; }
        TextShapeHorizontalAlignment HorizontalAlignment { get; set; }
        float OffsetRadiusInPixels { get; set; }
        bool IsVisible { get; set; }
        ShapeMovingInteractionKind MovingInteractionKind { get; }
        PixelCoordinates CenterPixelCoordinates { get; }
        Geometry.Bounds Boundary { get; }
        bool IsSelected { get; set; }
        Argb? Argb { get; set; }
    }
}
