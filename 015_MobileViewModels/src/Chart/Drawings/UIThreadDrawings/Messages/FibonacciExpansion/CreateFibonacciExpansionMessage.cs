using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciExpansion;

/// <summary>
/// Represents a message to create a Fibonacci expansion drawing.
/// </summary>
public sealed record CreateFibonacciExpansionMessage(
    string DrawingId,
    string OriginalDrawingId,
    IPoint APoint,
    IPoint BPoint,
    IPoint CPoint,
    bool IsPrototype = false) : ICreateDrawingMessage
{
    /// <summary>
    /// Computed, not a positional parameter, so every instance reports FibonacciExpansion and
    /// record equality ignores it.
    /// </summary>
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.FibonacciExpansion;
}
