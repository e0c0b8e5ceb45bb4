/*
 * Immutable record carrying new anchor points and price distance for an existing equidistant price
 * channel, keyed by DrawingId.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.EquidistantPriceChannel;

public sealed record UpdateMainThreadEquidistantPriceChannelMessage(
    string DrawingId,
    IPoint StartPoint,
    IPoint EndPoint,
    double DistanceInPrice) : IUpdateMainThreadDrawingPointsMessage
{
    public string DrawingId { get; init; } = DrawingId;
    public IPoint StartPoint { get; init; } = StartPoint;
    public IPoint EndPoint { get; init; } = EndPoint;
    public double DistanceInPrice { get; init; } = DistanceInPrice;

    /// <summary>
    /// Constant tag; equality depends only on the four stored values.
    /// </summary>
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.EquidistantPriceChannel;
}
