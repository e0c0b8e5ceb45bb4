/*
 * A UI-thread Fibonacci retracement between a start point and an end point, with a prices flag and
 * levels set after construction.
 */
using Mobile.Domain.Drawings.FibonacciRetracement;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public sealed class UIThreadFibonacciRetracement : UIThreadDrawingBase, IUIThreadFibonacciRetracement
{
    public UIThreadFibonacciRetracement(string drawingId, string? originalDrawingId, IPoint startPoint, IPoint endPoint, bool isPrototype)
        : base(drawingId, originalDrawingId, UIThreadDrawingType.FibonacciRetracement, isPrototype)
    {
        StartPoint = startPoint;
        EndPoint = endPoint;
    }

    public bool ShowPrices { get; set; }
    public IPoint StartPoint { get; set; }
    public IPoint EndPoint { get; set; }
    /// <summary>
    /// An empty array until set, so readers never meet null here.
    /// </summary>
    public UIThreadDrawingLevel[] Levels { get; set; } = [];
}
