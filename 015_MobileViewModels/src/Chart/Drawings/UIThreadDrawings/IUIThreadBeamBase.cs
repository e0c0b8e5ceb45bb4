using Mobile.Domain.Drawings.Beam;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

/// <summary>
/// A straight line between two points: trend line, ray or arrow line.
/// </summary>
public interface IUIThreadBeamBase : IUIThreadDrawing, IDrawingWithShowAngleOption
{
    IPoint StartPoint { get; set; }

    IPoint EndPoint { get; set; }

    bool ShowAngle { get; set; }

    bool ExtendToInfinity { get; set; }
}
