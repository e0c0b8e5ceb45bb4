/*
 * Describes a Fibonacci fan copy on two points, with separate price and time levels and a flag for
 * showing prices.
 */
using Mobile.Domain.Drawings.FibonacciFan;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadFibonacciFan : IUIThreadTwoPointsDrawing
{
    bool ShowPrices { get; set; }
    UIThreadDrawingLevel[] PriceLevels { get; set; }
    UIThreadDrawingLevel[] TimeLevels { get; set; }
}
