/*
 * Immutable message carrying a Fibonacci timezones drawing's id and its new start and end points
 * toward the main-thread side.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciTimezones;

public sealed record UpdateMainThreadFibonacciTimezonesMessage
    (
        string DrawingId,
        IPoint StartPoint,
        IPoint EndPoint
    ): IUpdateMainThreadDrawingPointsMessage
{
    /// <summary>
    /// The drawing kind is constant, so callers cannot set it.
    /// </summary>
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.FibonacciTimezones;
}
