using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciTimezones;

/// <summary>
/// One vertical line of Fibonacci time zones with its label.
/// </summary>
public interface IFibonacciTimezonesLevelRenderingModel
{
    double Percentage { get; }
    ILineShape LineShape { get; }
    ITextShape TextShape { get; }
    bool IsVisible { get; set; }
}
