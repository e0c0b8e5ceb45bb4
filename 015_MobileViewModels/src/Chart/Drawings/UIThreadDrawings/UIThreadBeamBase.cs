/*
 * A base for two-point UI-thread drawings. It adds settable start and end points, first set by the
 * constructor, to the identity and line settings of UIThreadDrawingBase. It also adds ShowAngle
 * and ExtendToInfinity flags, which both start false.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public abstract class UIThreadBeamBase : UIThreadDrawingBase, IUIThreadBeamBase
{
    protected UIThreadBeamBase(string drawingId, string? originalDrawingId, UIThreadDrawingType drawingType, IPoint startPoint, IPoint endPoint,
        bool isPrototype)
        : base(drawingId, originalDrawingId, drawingType, isPrototype)
    {
        StartPoint = startPoint;
        EndPoint = endPoint;
    }

    public IPoint StartPoint { get; set; }

    public IPoint EndPoint { get; set; }

    public bool ShowAngle { get; set; }

    public bool ExtendToInfinity { get; set; }
}
