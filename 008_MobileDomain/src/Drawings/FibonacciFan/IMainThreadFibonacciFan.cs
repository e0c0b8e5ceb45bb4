using System;
using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciFan;

/// <summary>
/// Fibonacci fan main thread drawing.
/// </summary>
public interface IMainThreadFibonacciFan : IMainThreadDrawingWithLines, IShowPrices, IRotatable
{
    /// <summary>
    /// Start point 
    /// </summary>
    IPoint StartPoint { get; }

    /// <summary>
    /// End point 
    /// </summary>
    IPoint EndPoint { get; }

    /// <summary>
    /// Price levels
    /// </summary>
    IDrawingLevel[] PriceLevels { get; }

    /// <summary>
    /// Time levels
    /// </summary>
    IDrawingLevel[] TimeLevels { get; }

    /// <summary>
    /// Raised when levels are updated
    /// </summary>
    event Action<IMainThreadFibonacciFan> LevelsUpdated;
}
