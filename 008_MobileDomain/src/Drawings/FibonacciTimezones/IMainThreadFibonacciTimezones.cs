using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciTimezones;

/// <summary>
/// Fibonacci Timezones drawing
/// </summary>
public interface IMainThreadFibonacciTimezones : IDrawingWithLevels, IRotatable
{
    /// <summary>
    /// Start point 
    /// </summary>
    IPoint StartPoint { get; }
            
    /// <summary>
    /// End point 
    /// </summary>
    IPoint EndPoint { get; }
}
