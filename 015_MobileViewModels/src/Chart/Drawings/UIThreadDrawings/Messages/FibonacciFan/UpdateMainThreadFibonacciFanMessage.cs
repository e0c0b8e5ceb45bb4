/*
 * Carries a fan drawing's id and its new start and end points; DrawingType is fixed, not passed
 * in.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciFan;

public sealed record UpdateMainThreadFibonacciFanMessage(string DrawingId, IPoint StartPoint, IPoint EndPoint) : IUpdateMainThreadDrawingPointsMessage
{
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.FibonacciFan;
}
