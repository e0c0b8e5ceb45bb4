/*
 * A UI-thread pitchfork defined by points A, B and C in constructor order.
 */
using Mobile.Domain.Drawings.Pitchfork;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public sealed class UIThreadPitchfork : UIThreadDrawingBase, IUIThreadPitchfork
{
    public UIThreadPitchfork(string drawingId, string? originalDrawingId, IPoint pointA, IPoint pointB, IPoint pointC, bool isPrototype)
        : base(drawingId, originalDrawingId, UIThreadDrawingType.Pitchfork, isPrototype)
    {
        PointA = pointA;
        PointB = pointB;
        PointC = pointC;
    }

    /// <summary>
    /// PitchforkType holds the enum's default value until set.
    /// </summary>
    public PitchforkType PitchforkType { get; set; }
    public IPoint PointA { get; set; }
    public IPoint PointB { get; set; }
    public IPoint PointC { get; set; }
    /// <summary>
    /// Levels starts as an empty array rather than null.
    /// </summary>
    public UIThreadDrawingLevel[] Levels { get; set; } = [];
}
