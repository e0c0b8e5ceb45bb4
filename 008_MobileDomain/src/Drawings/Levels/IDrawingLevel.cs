using System;
using Core.Tools.System;

namespace Mobile.Domain.Drawings.Levels;

/// <summary>
/// Drawing level
/// </summary>
public interface IDrawingLevel
{
    /// <summary>
    /// IsDisplayed
    /// </summary>
    bool IsDisplayed { get; set; }

    /// <summary>
    /// Percentage value (normally in 0-100 range)
    /// </summary>
    double Percentage { get; set; }

    /// <summary>
    /// LineDash
    /// </summary>
    int LineDash { get; set; }

    /// <summary>
    /// LineWidth
    /// </summary>
    int LineWidth { get; set; }

    /// <summary>
    /// Argb
    /// </summary>
    Argb Argb { get; set; }

    /// <summary>
    /// Raised when the level is updated
    /// </summary>
    event Action<IDrawingLevel> LevelUpdated;
}
