/*
 * A UI-thread Fibonacci time-zones drawing spanning a start point and an end point. Its levels are
 * supplied after construction.
 */
using Mobile.Domain.Drawings.FibonacciTimezones;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public sealed class UIThreadFibonacciTimezones : UIThreadDrawingBase, IUIThreadFibonacciTimezones
{
    public UIThreadFibonacciTimezones(string drawingId, string? originalDrawingId, IPoint startPoint, IPoint endPoint, bool isPrototype)
        : base(drawingId, originalDrawingId, UIThreadDrawingType.FibonacciTimezones, isPrototype)
    {
        StartPoint = startPoint;
        EndPoint = endPoint;
    }

    public IPoint StartPoint { get; set; }
    public IPoint EndPoint { get; set; }
    /// <summary>
    /// Initialized to an empty array so it is never null before assignment.
    /// </summary>
    public UIThreadDrawingLevel[] Levels { get; set; } = [];
}
