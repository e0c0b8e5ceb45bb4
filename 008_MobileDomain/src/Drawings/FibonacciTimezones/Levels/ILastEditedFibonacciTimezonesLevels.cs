using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciTimezones.Levels;

/// <summary>
/// Levels last edited on Fibonacci time zones; new time zones start with them.
/// </summary>
public interface ILastEditedFibonacciTimezonesLevels : ILastEditedLevels
{
}
