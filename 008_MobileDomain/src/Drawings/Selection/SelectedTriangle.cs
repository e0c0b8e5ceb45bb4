/*
 * Triangle selection case, holding its TriangleSelectedShape as the value.
 */
namespace Mobile.Domain.Drawings.Selection;

public sealed record SelectedTriangle(TriangleSelectedShape Value) : SelectedShape;
