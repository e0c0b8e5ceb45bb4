/*
 * Carries a triangle drawing's id and its three corner points as a main-thread points update.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Triangle;

public sealed record UpdateMainThreadTriangleMessage(string DrawingId, IPoint PointA, IPoint PointB, IPoint PointC) : IUpdateMainThreadDrawingPointsMessage
{
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.Triangle;
}
