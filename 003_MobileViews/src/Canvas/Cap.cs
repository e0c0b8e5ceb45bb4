namespace Mobile.Views.Canvas;

/// <summary>
/// Draw cap for lines
/// </summary>
public enum Cap
{
    /// <summary>
    /// No special rendering
    /// </summary>
    None = 0,

    /// <summary>
    /// Round ends of lines
    /// </summary>
    Round = 1,
}
