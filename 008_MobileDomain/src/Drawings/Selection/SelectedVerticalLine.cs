/*
 * Vertical line selection with no payload, so all instances are equal.
 */
namespace Mobile.Domain.Drawings.Selection;

public sealed record SelectedVerticalLine : SelectedShape;
