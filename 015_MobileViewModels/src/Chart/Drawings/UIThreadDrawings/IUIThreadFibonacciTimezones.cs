using Mobile.Domain.Drawings.FibonacciTimezones;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadFibonacciTimezones : IUIThreadDrawing
{
    IPoint StartPoint { get; set; }
    IPoint EndPoint { get; set; }
    UIThreadDrawingLevel[] Levels { get; set; }
}
