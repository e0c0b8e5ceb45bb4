using System;

namespace Mobile.Domain.Drawings.Levels;

/// <summary>
/// Drawings whose lines come from a level array; LevelsUpdated passes the drawing itself so one
/// handler can serve many drawings.
/// </summary>
public interface IDrawingWithLevels : IMainThreadDrawingWithLines
{            
    /// <summary>
    /// Levels
    /// </summary>
    IDrawingLevel[] Levels { get; }              

    /// <summary>
    /// Raised when levels are updated
    /// </summary>
    event Action<IDrawingWithLevels> LevelsUpdated;
}
