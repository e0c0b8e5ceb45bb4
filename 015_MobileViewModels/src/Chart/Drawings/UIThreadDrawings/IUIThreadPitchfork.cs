/*
 * Describes a pitchfork copy with three points A, B and C, its pitchfork type and its levels.
 */
using Mobile.Domain.Drawings.Pitchfork;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadPitchfork : IUIThreadDrawing
{
    PitchforkType PitchforkType { get; set; }
    IPoint PointA { get; set; }
    IPoint PointB { get; set; }
    IPoint PointC { get; set; }
    UIThreadDrawingLevel[] Levels { get; set; }
}
