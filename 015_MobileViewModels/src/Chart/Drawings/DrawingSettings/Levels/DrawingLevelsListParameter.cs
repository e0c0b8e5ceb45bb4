/*
 * Wraps an optional drawing in an immutable record that can be set only through an object
 * initializer.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;

public record DrawingLevelsListParameter
{
    public IMainThreadDrawing? Drawing
    {
        get => drawing;
        init => drawing = value;
    }

    /// <summary>
    /// Stays null when no drawing is given.
    /// </summary>
    private readonly IMainThreadDrawing? drawing;
}
