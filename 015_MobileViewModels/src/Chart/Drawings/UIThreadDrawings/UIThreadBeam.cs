using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

/// <summary>
/// Trend line or ray; a ray is a beam with ExtendToInfinity set.
/// </summary>
public sealed class UIThreadBeam : UIThreadBeamBase, IUIThreadBeam
{
    public UIThreadBeam(string drawingId, string? originalDrawingId, IPoint startPoint, IPoint endPoint, bool isPrototype)
        : base(drawingId, originalDrawingId, UIThreadDrawingType.Beam, startPoint, endPoint, isPrototype)
    {
    }
}
