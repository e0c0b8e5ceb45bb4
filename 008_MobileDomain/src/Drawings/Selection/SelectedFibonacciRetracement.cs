/*
 * Fibonacci retracement selection; record equality also compares the runtime type, so this never
 * equals other beam cases.
 */
namespace Mobile.Domain.Drawings.Selection;

public sealed record SelectedFibonacciRetracement(BeamSelectedShape Value) : SelectedShape;
