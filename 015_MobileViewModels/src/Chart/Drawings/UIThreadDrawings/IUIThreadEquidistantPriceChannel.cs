/*
 * Describes a price channel's UI-thread copy: start and end points, a distance in price, and flags
 * for the angle label and extension to infinity.
 */
using Mobile.Domain.Drawings.Beam;
using Mobile.Domain.Drawings.EquidistantChannel;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadEquidistantPriceChannel : IUIThreadDrawing, IDrawingWithShowAngleOption
{
    bool ShowAngle { get; set; }
    IPoint StartPoint { get; set; }
    IPoint EndPoint { get; set; }
    double DistanceInPrice { get; set; }
    bool ExtendToInfinity { get; set; }
}
