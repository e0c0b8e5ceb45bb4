/*
 * Record carrying a text drawing's id, anchor point and size in dp for a main-thread points
 * update; unlike the create message, it has no original id or prototype flag.
 */
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Text;

public sealed record UpdateMainThreadTextMessage(string DrawingId, Mobile.Domain.Drawings.IPoint APoint, double WidthInDp, double HeightInDp) : Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.IUpdateMainThreadDrawingPointsMessage
{
    public Mobile.Domain.Drawings.UIThreadDrawingType DrawingType => Mobile.Domain.Drawings.UIThreadDrawingType.Text;
}
