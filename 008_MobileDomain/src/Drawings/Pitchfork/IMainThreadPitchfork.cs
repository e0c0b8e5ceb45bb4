using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.Pitchfork;

/// <summary>
/// Pitchfork main thread drawing
/// </summary>
public interface IMainThreadPitchfork : IDrawingWithLevels
{
    /// <summary>
    /// Point A
    /// </summary>
    IPoint PointA { get; }
            
    /// <summary>
    /// Point B
    /// </summary>
    IPoint PointB { get; }
            
    /// <summary>
    /// Point C
    /// </summary>
    IPoint PointC { get; }
            
    /// <summary>
    /// Type
    /// </summary>
    PitchforkType PitchforkType { get; }
}
