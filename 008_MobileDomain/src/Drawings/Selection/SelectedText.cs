/*
 * Text selection reuses RectangleSelectedShape; only the record type tells it from
 * SelectedRectangle.
 */
namespace Mobile.Domain.Drawings.Selection;

public sealed record SelectedText(RectangleSelectedShape Value) : SelectedShape;
