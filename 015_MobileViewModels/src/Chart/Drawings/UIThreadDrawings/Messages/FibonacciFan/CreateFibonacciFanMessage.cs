/*
 * Describes a new fan drawing by two ids, a start and an end point, and a prototype flag.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciFan;

public sealed record CreateFibonacciFanMessage(string DrawingId, string OriginalDrawingId, IPoint StartPoint, IPoint EndPoint, bool IsPrototype = false) : ICreateDrawingMessage
{
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.FibonacciFan;
}
