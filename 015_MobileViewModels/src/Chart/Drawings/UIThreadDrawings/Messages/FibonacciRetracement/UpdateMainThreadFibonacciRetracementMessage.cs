/*
 * Carries a retracement drawing's id and two points; its DrawingType is fixed to
 * FibonacciRetracement rather than passed in.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciRetracement;

public sealed record UpdateMainThreadFibonacciRetracementMessage (string DrawingId, IPoint StartPoint, IPoint EndPoint) : IUpdateMainThreadDrawingPointsMessage
{
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.FibonacciRetracement;
}
