/*
 * Immutable record holding what is needed to create an equidistant price channel drawing: two ids,
 * two anchor points, a price distance and a prototype flag.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.EquidistantPriceChannel;

public sealed record CreateEquidistantPriceChannelMessage(
    string DrawingId,
    string OriginalDrawingId,
    IPoint StartPoint,
    IPoint EndPoint,
    double DistanceInPrice,
    bool IsPrototype = false) : ICreateDrawingMessage
{
    public string DrawingId { get; init; } = DrawingId;
    public string OriginalDrawingId { get; init; } = OriginalDrawingId;
    public IPoint StartPoint { get; init; } = StartPoint;
    public IPoint EndPoint { get; init; } = EndPoint;
    public double DistanceInPrice { get; init; } = DistanceInPrice;
    /// <summary>
    /// Defaults to false when the caller leaves it out.
    /// </summary>
    public bool IsPrototype { get; init; } = IsPrototype;

    /// <summary>
    /// Computed on read with no backing field, so it takes no part in record equality.
    /// </summary>
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.EquidistantPriceChannel;
}
