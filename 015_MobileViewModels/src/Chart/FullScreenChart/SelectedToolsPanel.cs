namespace Mobile.ViewModels.Chart.FullScreenChart;

/// <summary>
/// Has seven values, matched by seven panel view models on IChartToolsPanelViewModel.
/// </summary>
public enum SelectedToolsPanel
{
    Main,
    Crosshair,
    Position,
    Order,
    Drawing,
    RiskReward,
    PriceAlert,

    /// <summary>
    /// No special tools panel is open: the main one shows.
    /// </summary>
    None = Main
}
