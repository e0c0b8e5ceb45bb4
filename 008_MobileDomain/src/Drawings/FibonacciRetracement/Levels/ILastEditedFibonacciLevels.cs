using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciRetracement.Levels;

/// <summary>
/// Levels last edited on a Fibonacci retracement; new retracements start with them.
/// </summary>
public interface ILastEditedFibonacciLevels : ILastEditedLevels
{
}
