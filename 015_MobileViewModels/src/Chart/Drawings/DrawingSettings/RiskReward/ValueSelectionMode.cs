namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward;

/// <summary>
/// How a new entry price is picked among the prices that give a whole number of size steps.
/// </summary>
public enum ValueSelectionMode
{
    /// <summary>
    /// The next valid price up.
    /// </summary>
    Next,

    /// <summary>
    /// The next valid price down.
    /// </summary>
    Previous,

    /// <summary>
    /// The valid price nearest to the current one.
    /// </summary>
    Closest
}
