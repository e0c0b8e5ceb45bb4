/*
 * Holds the persisted price and time level lists of a Fibonacci fan. Every construction seeds both
 * lists with eleven default percentages from 0 to 1.0, and the mapper can then replace the arrays
 * through the setters.
 */
using System.Linq;
using Mobile.Domain.ChartObjects;
using Mobile.Domain.Drawings.Levels;
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Drawings.FibonacciFan.Levels;

public class FibonacciFanLevelCollectionMemento : IRootMemento
{
    public FibonacciFanLevelCollectionMemento()
    {
        // Each construction builds fresh DrawingLevelMemento objects, so edits to one instance's
        // levels never touch the shared static defaults.
        PriceLevels = _defaultPriceLevels.Select(level => new DrawingLevelMemento
        {
            Percentage = level.Value,
            IsDisplayed = level.IsEnabled
        }).ToArray();

        TimeLevels = _defaultTimeLevels.Select(level => new DrawingLevelMemento
        {
            Percentage = level.Value,
            IsDisplayed = level.IsEnabled
        }).ToArray();    
    }

    public DrawingLevelMemento[] PriceLevels { get; set; }

    public DrawingLevelMemento[] TimeLevels { get; set; }

    /// <summary>
    /// Only 0.382, 0.50 and 0.618 pass true here, and that value reaches IsDisplayed through
    /// IsEnabled; the time defaults pass no second argument.
    /// </summary>
    private static readonly DefaultDrawingLevel[] _defaultPriceLevels =
    {
        new (0),
        new (0.114),
        new (0.236),
        new (0.25),
        new (0.382, true),
        new (0.50, true),
        new (0.618, true),
        new (0.707),
        new (0.764),
        new (0.786),
        new (1.0)
    };

    private static readonly DefaultDrawingLevel[] _defaultTimeLevels =
    {
        new (0),
        new (0.114),
        new (0.236),
        new (0.25),
        new (0.382),
        new (0.50),
        new (0.618),
        new (0.707),
        new (0.764),
        new (0.786),
        new (1.0)
    };
}
