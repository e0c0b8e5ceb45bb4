/*
 * Wraps a BeamSelectedShape payload as the selection case for a Fibonacci arc.
 */
namespace Mobile.Domain.Drawings.Selection;

public sealed record SelectedFibonacciArc(BeamSelectedShape Value) : SelectedShape;
