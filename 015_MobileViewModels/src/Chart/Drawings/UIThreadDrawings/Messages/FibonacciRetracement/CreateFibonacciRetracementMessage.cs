/*
 * Immutable message for creating a Fibonacci retracement drawing, holding its ids, two anchor
 * points and a prototype flag that defaults to false.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciRetracement;

public sealed record CreateFibonacciRetracementMessage(
    string DrawingId,
    string OriginalDrawingId,
    IPoint StartPoint,
    IPoint EndPoint,
    bool IsPrototype = false
    ) : ICreateDrawingMessage
{
    /// <summary>
    /// The drawing kind is fixed here for every instance and is not a constructor argument.
    /// </summary>
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.FibonacciRetracement;
}
