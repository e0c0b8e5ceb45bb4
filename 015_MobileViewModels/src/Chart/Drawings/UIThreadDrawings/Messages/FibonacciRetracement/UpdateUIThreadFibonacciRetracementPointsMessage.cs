/*
 * Carries a retracement drawing's id and two points, and declares no DrawingType of its own.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciRetracement;

public sealed record UpdateUIThreadFibonacciRetracementPointsMessage(string DrawingId, IPoint StartPoint, IPoint EndPoint) : IUpdateUIThreadDrawingPointsMessage;
