/*
 * Parts of a selected Fibonacci expansion: points A, B, C and the frame.
 */
namespace Mobile.Domain.Drawings.Selection;

public enum FibonacciExpansionSelectedShape
{
    A = 0,
    B = 1,
    C = 2,
    Frame = 3
}
