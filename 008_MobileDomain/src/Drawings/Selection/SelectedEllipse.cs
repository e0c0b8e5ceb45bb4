/*
 * Wraps a RectangleSelectedShape as the ellipse case of SelectedShape.
 */
namespace Mobile.Domain.Drawings.Selection
{
    public sealed record SelectedEllipse(RectangleSelectedShape Value) : SelectedShape;
}
