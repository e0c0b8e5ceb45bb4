using Mobile.Domain.Drawings.FibonacciArc;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadFibonacciArc : IUIThreadDrawing
{
    IPoint StartPoint { get; set; }
    IPoint EndPoint { get; set; }
    UIThreadDrawingLevel[] Levels { get; set; }
}
