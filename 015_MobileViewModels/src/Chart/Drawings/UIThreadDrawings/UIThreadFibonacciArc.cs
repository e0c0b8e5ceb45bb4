/*
 * A UI-thread Fibonacci arc spanning a start point and an end point, with its levels assigned
 * after construction.
 */
using Mobile.Domain.Drawings.FibonacciArc;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public sealed class UIThreadFibonacciArc : UIThreadDrawingBase, IUIThreadFibonacciArc
{
    public UIThreadFibonacciArc(string drawingId, string? originalDrawingId, IPoint startPoint, IPoint endPoint, bool isPrototype)
        : base(drawingId, originalDrawingId, UIThreadDrawingType.FibonacciArc, isPrototype)
    {
        StartPoint = startPoint;
        EndPoint = endPoint;
    }

    public IPoint StartPoint { get; set; }
    public IPoint EndPoint { get; set; }
    /// <summary>
    /// Starts as an empty array rather than null, so it can be enumerated before any levels are
    /// set.
    /// </summary>
    public UIThreadDrawingLevel[] Levels { get; set; } = [];
}
