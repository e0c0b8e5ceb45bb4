/*
 * Channel drawing defined by start and end points plus a settable double Distance. It shares line
 * styling, infinite extension, angle display and rotation with the beam drawing.
 */
using Mobile.Domain.Drawings.Beam;

namespace Mobile.Domain.Drawings.EquidistantChannel
{
    public interface IMainThreadEquidistantPriceChannel : IMainThreadDrawingWithLines,
                                                                 IDrawingWithExtendToInfinityOption,
                                                                 IDrawingWithShowAngleOption,
                                                                 IRotatable
    {
        IPoint StartPoint { get; }
        IPoint EndPoint { get; }
        double Distance { get; set; }
    }
}
