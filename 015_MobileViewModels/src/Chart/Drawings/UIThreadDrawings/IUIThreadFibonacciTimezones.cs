/*
 * Describes a Fibonacci timezones copy on two points, with its array of levels.
 */
using Mobile.Domain.Drawings.FibonacciTimezones;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadFibonacciTimezones : IUIThreadTwoPointsDrawing
{
    UIThreadDrawingLevel[] Levels { get; set; }
}
