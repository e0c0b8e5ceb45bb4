/*
 * Fibonacci timezones selection, wrapping a BeamSelectedShape that is compared by value.
 */
namespace Mobile.Domain.Drawings.Selection;

public sealed record SelectedFibonacciTimezones(BeamSelectedShape Value) : SelectedShape;
