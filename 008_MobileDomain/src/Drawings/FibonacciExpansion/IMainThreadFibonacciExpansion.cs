/*
 * Fibonacci expansion drawing defined by three points, A, B and C, with levels, line styling and a
 * price display toggle.
 */
using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciExpansion
{
    public interface IMainThreadFibonacciExpansion : IDrawingWithLevels, IMainThreadDrawingWithLines, IShowPrices
    {
        IPoint APoint { get; }
        IPoint BPoint { get; }
        IPoint CPoint { get; }
    }
}
