using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciExpansion.Levels;

/// <summary>
/// Levels last edited on a Fibonacci expansion; new expansions start with them.
/// </summary>
public interface ILastEditedFibonacciExpansionLevels : ILastEditedLevels
{
}
