/*
 * Describes a Fibonacci expansion copy built on three points A, B and C, with its levels and a
 * flag for showing prices.
 */
using Mobile.Domain.Drawings.FibonacciExpansion;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadFibonacciExpansion : IUIThreadDrawing
{
    bool ShowPrices { get; set; }
    IPoint APoint { get; set; }
    IPoint BPoint { get; set; }
    IPoint CPoint { get; set; }
    UIThreadDrawingLevel[] Levels { get; set; }
}
