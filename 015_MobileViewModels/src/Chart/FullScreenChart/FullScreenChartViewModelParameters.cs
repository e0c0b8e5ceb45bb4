namespace Mobile.ViewModels.Chart.FullScreenChart;

/// <summary>
/// What the full-screen chart is opened with: which pending orders it shows, whether the position
/// and order options appear, whether the symbol can be traded from it, and the position it is
/// opened for (null when none).
/// </summary>
public class FullScreenChartViewModelParameters
{
    public PendingOrdersVisibilityMode PendingOrdersVisibilityMode { get; set; }

    public bool ShowPositionsAndOrdersOptions { get; set; }

    public bool IsSymbolTradeAvailable { get; set; }

    public long? PositionId { get; set; }
}
