/*
 * Record carrying a new Fibonacci arc's ids and start and end points; IsPrototype is false unless
 * given.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciArc;

public sealed record CreateFibonacciArcMessage
(
  string DrawingId
, string OriginalDrawingId
, IPoint StartPoint
, IPoint EndPoint
, bool IsPrototype = false
) : ICreateDrawingMessage
{
  public UIThreadDrawingType DrawingType => UIThreadDrawingType.FibonacciArc;
}
