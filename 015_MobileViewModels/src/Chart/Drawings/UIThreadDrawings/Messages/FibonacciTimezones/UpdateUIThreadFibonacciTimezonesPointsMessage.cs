/*
 * Carries a Fibonacci timezones drawing's id with new start and end points and declares no members
 * beyond its positional ones.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciTimezones;

public sealed record UpdateUIThreadFibonacciTimezonesPointsMessage
    (
        string DrawingId,
        IPoint StartPoint,
        IPoint EndPoint
    ): IUpdateUIThreadDrawingPointsMessage
{
}
