using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciFan.Levels;

/// <summary>
/// Last edited Fibonacci fan levels service
/// </summary>
public interface ILastEditedFibonacciFanLevels
{
    /// <summary>
    /// Price levels
    /// </summary>
    IDrawingLevel[] PriceLevels { get; }

    /// <summary>
    /// Time levels
    /// </summary>
    IDrawingLevel[] TimeLevels { get; }

    /// <summary>
    /// Set levels
    /// </summary>
    /// <param name="priceLevels"></param>
    /// <param name="timeLevels"></param>
    void SetLevels(IDrawingLevel[] priceLevels, IDrawingLevel[] timeLevels);
}
