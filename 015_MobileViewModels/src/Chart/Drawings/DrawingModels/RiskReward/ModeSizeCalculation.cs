namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;

/// <summary>
/// Where GetCalculatedParameters takes the order size from.
/// </summary>
public enum ModeSizeCalculation
{
    /// <summary>
    /// Worked back from the money value and the distance of the mode's line (or the configured
    /// size in size mode).
    /// </summary>
    CalculateSize,

    /// <summary>
    /// The size stored in the drawing's order settings.
    /// </summary>
    GetSizeFromDrawing,

    /// <summary>
    /// The size the rendering model already holds.
    /// </summary>
    DoNothing
}
