/*
 * Immutable record with the same id, points and price distance as the main-thread update record,
 * but without a DrawingType property.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.EquidistantPriceChannel;

public sealed record UpdateUIThreadEquidistantPriceChannelPointsMessage(
    string DrawingId,
    IPoint StartPoint,
    IPoint EndPoint,
    double DistanceInPrice) : IUpdateUIThreadDrawingPointsMessage
{
    public string DrawingId { get; init; } = DrawingId;
    public IPoint StartPoint { get; init; } = StartPoint;
    public IPoint EndPoint { get; init; } = EndPoint;
    public double DistanceInPrice { get; init; } = DistanceInPrice;
}
