/*
 * Fibonacci arc drawing between start and end points, with levels, line styling and rotation.
 */
using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciArc
{
    public interface IMainThreadFibonacciArc : IDrawingWithLevels, IMainThreadDrawingWithLines, IRotatable
    {
        IPoint StartPoint { get; }
        IPoint EndPoint { get; }
    }
}
