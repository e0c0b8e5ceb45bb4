using Mobile.Domain.Drawings.FibonacciRetracement;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadFibonacciRetracement : IUIThreadDrawing
{
    bool ShowPrices { get; set; }
    IPoint StartPoint { get; set; }
    IPoint EndPoint { get; set; }
    UIThreadDrawingLevel[] Levels { get; set; }
}
