/*
 * Describes a Fibonacci retracement copy on two points, with its levels and a flag for showing
 * prices.
 */
using Mobile.Domain.Drawings.FibonacciRetracement;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadFibonacciRetracement : IUIThreadTwoPointsDrawing
{
    bool ShowPrices { get; set; }
    UIThreadDrawingLevel[] Levels { get; set; }
}
