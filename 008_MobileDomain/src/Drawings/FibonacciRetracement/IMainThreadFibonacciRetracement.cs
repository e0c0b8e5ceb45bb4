using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciRetracement;

/// <summary>
/// IMainThreadFibonacciRetracement
/// </summary>
public interface IMainThreadFibonacciRetracement : IDrawingWithLevels, IShowPrices, IRotatable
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
