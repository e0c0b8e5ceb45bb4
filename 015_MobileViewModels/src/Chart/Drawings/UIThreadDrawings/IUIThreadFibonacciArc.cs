/*
 * Describes a Fibonacci arc copy on its two-point base, plus an array of levels.
 */
using Mobile.Domain.Drawings.FibonacciArc;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadFibonacciArc : IUIThreadTwoPointsDrawing
{
    UIThreadDrawingLevel[] Levels { get; set; }
}
