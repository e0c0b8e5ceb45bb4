using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciArc.Levels;

/// <summary>
/// Levels last edited on a Fibonacci arc; new arcs start with them.
/// </summary>
public interface ILastEditedFibonacciArcLevels : ILastEditedLevels
{
}
