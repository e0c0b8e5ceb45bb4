/*
 * Record carrying a Fibonacci arc's id with new start and end points, tagged by a constant
 * DrawingType.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciArc;

public sealed record UpdateMainThreadFibonacciArcMessage
(
  string DrawingId
, IPoint StartPoint
, IPoint EndPoint
) : IUpdateMainThreadDrawingPointsMessage
{
  public UIThreadDrawingType DrawingType => UIThreadDrawingType.FibonacciArc;
}
