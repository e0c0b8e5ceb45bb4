/*
 * Carries a FibonacciExpansionSelectedShape payload as the selection case for a Fibonacci
 * expansion.
 */
namespace Mobile.Domain.Drawings.Selection;

public sealed record SelectedFibonacciExpansion(FibonacciExpansionSelectedShape Value) : SelectedShape;
