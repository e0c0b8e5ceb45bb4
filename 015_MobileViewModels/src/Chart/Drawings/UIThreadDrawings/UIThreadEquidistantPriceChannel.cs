/*
 * A UI-thread equidistant price channel built from a start point, an end point and a distance held
 * as a price value. ShowAngle and ExtendToInfinity are not constructor arguments and stay false
 * until set.
 */
using Mobile.Domain.Drawings.Beam;
using Mobile.Domain.Drawings.EquidistantChannel;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public sealed class UIThreadEquidistantPriceChannel : UIThreadDrawingBase, IUIThreadEquidistantPriceChannel
{
    public UIThreadEquidistantPriceChannel(string drawingId, string? originalDrawingId, IPoint startPoint, IPoint endPoint, double distanceInPrice, bool isPrototype)
        : base(drawingId, originalDrawingId, UIThreadDrawingType.EquidistantPriceChannel, isPrototype)
    {
        StartPoint = startPoint;
        EndPoint = endPoint;
        DistanceInPrice = distanceInPrice;
    }

    public bool ShowAngle { get; set; }
    public IPoint StartPoint { get; set; }
    public IPoint EndPoint { get; set; }
    public double DistanceInPrice { get; set; }
    public bool ExtendToInfinity { get; set; }
}
