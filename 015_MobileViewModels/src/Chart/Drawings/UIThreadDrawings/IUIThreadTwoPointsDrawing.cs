using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

/// <summary>
/// A drawing placed by two points, such as the Fibonacci retracement, time zones, fan and arc.
/// </summary>
public interface IUIThreadTwoPointsDrawing : IUIThreadDrawing
{
    IPoint StartPoint { get; set; }
    IPoint EndPoint { get; set; }
}
