/*
 * Fibonacci fan selection, using the same BeamSelectedShape payload type as the arc.
 */
namespace Mobile.Domain.Drawings.Selection;

public sealed record SelectedFibonacciFan(BeamSelectedShape Value) : SelectedShape;
