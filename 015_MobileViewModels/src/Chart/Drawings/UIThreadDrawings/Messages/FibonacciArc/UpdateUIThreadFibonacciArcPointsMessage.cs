/*
 * Record pairing a Fibonacci arc's id with its start and end points; equality compares all three.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciArc;

public sealed record UpdateUIThreadFibonacciArcPointsMessage
(
  string DrawingId
, IPoint StartPoint
, IPoint EndPoint
) : IUpdateUIThreadDrawingPointsMessage;
