namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciFan;

/// <summary>
/// Message to update UI thread Fibonacci fan points.
/// </summary>
public sealed record UpdateUIThreadFibonacciFanPointsMessage(
    string DrawingId,
    Domain.Drawings.IPoint StartPoint,
    Domain.Drawings.IPoint EndPoint) : IUpdateUIThreadDrawingPointsMessage;
