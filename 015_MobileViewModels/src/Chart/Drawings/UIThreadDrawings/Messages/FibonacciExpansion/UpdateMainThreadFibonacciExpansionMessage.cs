using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciExpansion;

/// <summary>
/// Represents a message to update the main thread with Fibonacci expansion drawing points.
/// </summary>
public sealed record UpdateMainThreadFibonacciExpansionMessage(
    string DrawingId,
    IPoint APoint,
    IPoint BPoint,
    IPoint CPoint)
    : IUpdateMainThreadDrawingPointsMessage
{
    /// <summary>
    /// Fixed here rather than passed in, so this update can never carry a different drawing type.
    /// </summary>
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.FibonacciExpansion;
}
