/*
 * Rectangle selection case, holding a RectangleSelectedShape that is compared by value.
 */
namespace Mobile.Domain.Drawings.Selection;

public sealed record SelectedRectangle(RectangleSelectedShape Value) : SelectedShape;
